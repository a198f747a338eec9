/*
 * Settings asset for one ranged weapon, read by PlayerGun. It holds the ammo and fire interval,
 * bullet prefabs and sprites, and offsets and scales for the weapon, hand, muzzle flash, cartridge
 * case and bullet spawn point. The copy constructor duplicates these values field by field.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "RangeWeapon", menuName = "RangeWeapons/RangeWeapon")]
public class RangeWeapon : ScriptableObject
{
    public RangeWeaponType WeaponType;
    public RangeWeaponHand WeaponHand;
    /// <summary>
    /// PlayerGun spends this on this object itself, and Shoot refuses to fire at zero or below.
    /// </summary>
    public int Ammo;
    public int Damage;
    public float ShootingInterval; //Интервал между выстрелами

    public GameObject BulletObject;
    /// <summary>
    /// When set, PlayerGun spawns BulletObject2 and BulletObject3 next to BulletObject, at the same
    /// point.
    /// </summary>
    public bool use3Bullets;
    public GameObject BulletObject2;
    public GameObject BulletObject3;

    public Sprite GunSprite;
    public Sprite GameSprite;
    public Sprite UISprite;

    [Header("Visual Shugar")]
    public float YpositionDelta;
    public float XpositionDelta;
    public float Scale;

    [Header("Small Hand Settings")]
    public float KultyapaPositionYDelta;
    public float KultyapaPositionXDelta;
    public float KultyapaRotationDelta;
    public float KultyapaScale;

    [Header("Flash Settings")]
    public GameObject FlashObject;
    /// <summary>
    /// Offset from the gun's position; PlayerGun negates the x part when the player faces left.
    /// </summary>
    public float FlashPositionX;
    public float FlashPositionY;
    /// <summary>
    /// Zero keeps the flash prefab's own scale.
    /// </summary>
    public float FlashScale;
    /// <summary>
    /// Passed to BattleController's effectDestroyer as the flash's lifetime.
    /// </summary>
    public float FlashLengthSeconds;

    [Header("Guilze Settings")]
    public GameObject GuilzeObject;
    /// <summary>
    /// Used with the opposite x sign to the flash: facing right, the case appears at
    /// -GuilzePositionX.
    /// </summary>
    public float GuilzePositionX;
    public float GuilzePositionY;
    public float GuilzeScale;

    [Header("Bullet position")]
    public float BulletXDelta;
    public float BulletYDelta;

    /// <summary>
    /// References such as prefabs and sprites are shared with the original, while numbers such as
    /// Ammo become independent values.
    /// </summary>
    public RangeWeapon(RangeWeapon original)
    {
        this.WeaponType = original.WeaponType;
        this.WeaponHand = original.WeaponHand;
        this.Ammo = original.Ammo;
        this.Damage = original.Damage;
        this.ShootingInterval = original.ShootingInterval;
        this.BulletObject = original.BulletObject;
        this.GunSprite = original.GunSprite;
        this.GameSprite = original.GameSprite;

        this.YpositionDelta = original.YpositionDelta;
        this.XpositionDelta = original.XpositionDelta;
        this.Scale = original.Scale;

        this.KultyapaPositionYDelta = original.KultyapaPositionYDelta;
        this.KultyapaPositionXDelta = original.KultyapaPositionXDelta;
        this.KultyapaRotationDelta = original.KultyapaRotationDelta;
        this.KultyapaScale = original.KultyapaScale;

        this.FlashObject = original.FlashObject;
        this.FlashPositionX = original.FlashPositionX;
        this.FlashPositionY = original.FlashPositionY;
        this.FlashScale = original.FlashScale;
        this.FlashLengthSeconds = original.FlashLengthSeconds;

        this.GuilzeObject = original.GuilzeObject;
        this.GuilzePositionX = original.GuilzePositionX;
        this.GuilzePositionY = original.GuilzePositionY;
        this.GuilzeScale = original.GuilzeScale;

        this.BulletXDelta = original.BulletXDelta;
        this.BulletYDelta = original.BulletYDelta;

        this.use3Bullets = original.use3Bullets;
        this.BulletObject2 = original.BulletObject2;
        this.BulletObject3 = original.BulletObject3;
    }
}
