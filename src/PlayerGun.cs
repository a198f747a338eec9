/*
 * Fires the player's current ranged weapon: an accepted shot spends one ammo, updates the ammo
 * display, spawns bullet prefabs beside the weapon sprite, plays a sound and leaves a short-lived
 * cartridge case and muzzle flash. A readiness flag limits the fire rate: each shot clears it and
 * a coroutine sets it again after ShootingInterval. A player rotation whose quaternion y is 0
 * counts as facing right; otherwise every spawn offset is mirrored in x.
 */
using System.Collections;
using UnityEngine;

public class PlayerGun : MonoBehaviour
{
    public RangeWeapon CurrentWeapon;
    bool readyToShoot = false;

    public void ChangeCurrentWeapon(RangeWeapon newWeapon)
    {
        CurrentWeapon = newWeapon;
        // Switching weapons stops the pending reload, so the new weapon can fire at once.
        StopAllCoroutines();
        readyToShoot = true;
        MainUI.Instance.SetAmmoValue(CurrentWeapon.Ammo);
    }

    public void AddGunSomeAmmo(int amount)
    {
        CurrentWeapon.Ammo += amount;
        MainUI.Instance.SetAmmoValue(CurrentWeapon.Ammo);
    }

    /// <summary>
    /// Returns false with no side effects while reloading or when Ammo is zero or below; otherwise
    /// it fires and returns true. With a ShootingInterval of 0.5 the flag comes back after half a
    /// second, so at most two shots a second.
    /// </summary>
    public bool Shoot()
    {
        if (!readyToShoot)
            return false;

        if (CurrentWeapon.Ammo <= 0)
            return false;

        CurrentWeapon.Ammo--;
        MainUI.Instance.SetAmmoValue(CurrentWeapon.Ammo);
        readyToShoot = false;
        // The reload coroutine runs on this component, which is why the StopAllCoroutines in
        // ChangeCurrentWeapon can cancel it.
        StartCoroutine(shootReload(CurrentWeapon.ShootingInterval));

        GenerateBullet();

        if (CurrentWeapon.WeaponType == RangeWeaponType.Pistol)
        {
            SoundsController.Instance.PlaySound(Sounds.Shoot);
        }
        else if (CurrentWeapon.WeaponType == RangeWeaponType.Automatic)
        {
            SoundsController.Instance.PlaySound(Sounds.ShootAutomation);
        }
        else if (CurrentWeapon.WeaponType == RangeWeaponType.Shotgun)
        {
            SoundsController.Instance.PlaySound(Sounds.ShootAutomation);
        }

        // rightDirection is true when facing right. The case goes backward and the flash goes
        // forward, so the two helpers use opposite x signs.
        MakeGuilze(BattleController.Instance.Player.gameObject.transform.rotation.y.Equals(0));
        MakeFlash(BattleController.Instance.Player.gameObject.transform.rotation.y.Equals(0));

        return true;
    }

    IEnumerator shootReload(float reloadingTime)
    {
        yield return new WaitForSeconds(reloadingTime);
        readyToShoot = true;
    }

    /// <summary>
    /// Offsets the spawn point from the weapon sprite by BulletXDelta and BulletYDelta, with z
    /// fixed at 3 and x negated when facing left; for a BulletXDelta of 1.2, facing left gives
    /// -1.2. Any other weapon type gets no offset.
    /// </summary>
    public void GenerateBullet()
    {
        Vector3 bulletDirectionDelta = Vector3.zero;

        switch (CurrentWeapon.WeaponType)
        {
            case RangeWeaponType.Pistol:
                if (BattleController.Instance.Player.transform.rotation.y.Equals(0))
                    bulletDirectionDelta = new Vector3 (CurrentWeapon.BulletXDelta, CurrentWeapon.BulletYDelta, 3);
                else
                    bulletDirectionDelta = new Vector3(-CurrentWeapon.BulletXDelta, CurrentWeapon.BulletYDelta, 3);    
                break;
            case RangeWeaponType.Automatic:
            case RangeWeaponType.Shotgun:
                if (BattleController.Instance.Player.transform.rotation.y.Equals(0))
                    bulletDirectionDelta = new Vector3(CurrentWeapon.BulletXDelta, CurrentWeapon.BulletYDelta, 3);
                else
                    bulletDirectionDelta = new Vector3(-CurrentWeapon.BulletXDelta, CurrentWeapon.BulletYDelta, 3);
                break;
        }

        Instantiate(CurrentWeapon.BulletObject, BattleController.Instance.Player.rangeWeaponVisual.transform.position + bulletDirectionDelta, Quaternion.Euler(Vector3.zero));

        if (CurrentWeapon.use3Bullets)
        {
            Instantiate(CurrentWeapon.BulletObject2, BattleController.Instance.Player.rangeWeaponVisual.transform.position + bulletDirectionDelta, Quaternion.Euler(Vector3.zero));
            Instantiate(CurrentWeapon.BulletObject3, BattleController.Instance.Player.rangeWeaponVisual.transform.position + bulletDirectionDelta, Quaternion.Euler(Vector3.zero));
        }

    }

    void MakeGuilze(bool rightDirection)
    {
        if (CurrentWeapon.GuilzeObject == null)
            return;

        // Facing right, the case appears at -GuilzePositionX, behind the weapon; facing left, it
        // is turned 180 degrees about y and placed at +GuilzePositionX.
        float xDirection = -1;
        Quaternion guilzeRotation = Quaternion.Euler(0, 0, 0);

        if (!rightDirection)
        {
            xDirection = 1;
            guilzeRotation = Quaternion.Euler(0, 180, 0);
        }

        GameObject guilze = Instantiate(CurrentWeapon.GuilzeObject, gameObject.transform.position + new Vector3(CurrentWeapon.GuilzePositionX * xDirection, CurrentWeapon.GuilzePositionY, 0), guilzeRotation);

        SpriteRenderer renderer = guilze.GetComponentInChildren<SpriteRenderer>();
        renderer.color = new Color(1, 1, 1, 0);

        float randomX = UnityEngine.Random.Range(-0.4f, 0.4f);
        float randomY = UnityEngine.Random.Range(-0.4f, 0.4f);

        guilze.transform.position += new Vector3(randomX, randomY, 0);
        renderer.color = new Color(1, 1, 1, 1);

        // Both coroutines run on BattleController, so a weapon change here does not cancel them.
        // The case lives 3 seconds, and the falling-cartridge sound plays 0.2 seconds after the
        // shot.
        BattleController.Instance.StartCoroutine(BattleController.Instance.effectDestroyer(guilze, 3));
        BattleController.Instance.StartCoroutine(guilzeSound());
    }

    IEnumerator guilzeSound()
    {
        yield return new WaitForSeconds(0.2f);
        SoundsController.Instance.PlaySound(Sounds.FallingCartridge);
    }

    void MakeFlash(bool rightDirection)
    {
        if (CurrentWeapon.FlashObject == null)
            return;

        float xDirection = 1;
        Quaternion flashRotation = Quaternion.Euler(0, 0, 0);

        if (!rightDirection)
        {
            xDirection = -1;
            flashRotation = Quaternion.Euler(0, 180, 0);
        }

        // WeaponHand picks the parent, either the one-handed or the two-handed weapon sprite, so
        // the flash stays attached to the weapon while it lives.
        GameObject flash = Instantiate(CurrentWeapon.FlashObject, gameObject.transform.position + new Vector3(CurrentWeapon.FlashPositionX * xDirection, CurrentWeapon.FlashPositionY, 0), flashRotation, CurrentWeapon.WeaponHand == RangeWeaponHand.OneHanded ? BattleController.Instance.Player.RangeWeaponSpriteOneHand.transform : BattleController.Instance.Player.RangeWeaponSpriteTwoHans.transform);
        // A FlashScale of 0 keeps the prefab's own scale.
        if (!CurrentWeapon.FlashScale.Equals(0))
            flash.transform.localScale = Vector3.one * CurrentWeapon.FlashScale;
        BattleController.Instance.StartCoroutine(BattleController.Instance.effectDestroyer(flash, CurrentWeapon.FlashLengthSeconds));
    }
}
