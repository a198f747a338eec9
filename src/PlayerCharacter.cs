/*
 * Runs a Unity player character. CreatePlayer scales speed and HP by a rank kept in PlayerPrefs
 * under the character's Name. After that, movement, melee combos, ranged shots, damage and timed
 * boosts all work through shared flags. Coroutines set and clear cantMove, cantPerform,
 * canSwitchAnimation and canAttackMeele, and TryMoving, AttackMeele and PlayAnimation read those
 * flags to decide whether to act. PlayAnimation turns an internal enum into Animator triggers and
 * refuses to restart a looping state or to break into a locked one. Weapon visuals switch one-hand
 * and two-hand sprites by alpha, and the HP, rank and weapon values are pushed to MainUI.Instance.
 */
using UnityEngine;
using System.Collections;
using System;

public class PlayerCharacter : MonoBehaviour
{
       
    public bool isWoman;
    public int TotalHP;
    /// <summary>
    /// Current health. GetDamage lowers it and RecoverHPPrecentage raises it, capped at TotalHP,
    /// which CreatePlayer sets to the rank-scaled value.
    /// </summary>
    private int HP;
    private PlayerGun[] Guns;
    public float Speed;
    private Rigidbody2D playerRigidbody;
    public GameObject RotationBodyGO;
    public string Name;
    public string FunName;
    /// <summary>
    /// Rank loaded from PlayerPrefs under Name + "_Rang". Through the factor 1 + Rang / 100 * 2,
    /// each point adds 2% to speed and HP.
    /// </summary>
    public float Rang;
    /// <summary>
    /// Divisor for incoming damage in GetDamage. At 1 damage is taken in full; defenceIncreaser
    /// raises it for a limited time.
    /// </summary>
    private float defence = 1.0f;
    public float MaxRang = 20f;

    /// <summary>
    /// Set while a melee hit is in progress (and by attackHolder when asked). TryMoving then only
    /// allows turning, and only during the third hit.
    /// </summary>
    private bool cantMove = false;
    /// <summary>
    /// Invoked once, on the hit that takes HP to zero or below; later hits return early because
    /// playerIsDead is set.
    /// </summary>
    public Action PlayerDeath;

    /// <summary>
    /// While true, GetDamage ignores every hit.
    /// </summary>
    public bool invunerable;
    
    public Rigidbody2D PlayerRigidbody { get { return playerRigidbody; } }

    bool playerIsDead = false;

    /// <summary>
    /// Start calls this in every scene except "MapScene". It needs BattleController.Instance and
    /// MainUI.Instance to exist, and it must run before movement or damage because it assigns
    /// playerRigidbody.
    /// </summary>
    public void CreatePlayer()
    {
        playerRigidbody = gameObject.GetComponent<Rigidbody2D>();

        if (MeeleAttackCollider == null)
        {
            MeeleAttackCollider = gameObject.GetComponentInChildren<PlayerMeeleCollider>();
        }

        canAttackMeele = true;
        currentWeapon = PlayerWeaponType.Range;
        TakeWeaponVisually(PlayerWeaponType.Meele);
        canSwitchAnimation = true;
        playerIsDead = false;

        // Must run before the scaling below, since it loads Rang, or stores 1 when no positive
        // rank is saved.
        GetRang();

        
        // Example: Rang 10 gives the factor 1 + 0.1 * 2 = 1.2, so a Speed of 5 becomes 6.
        Speed = Speed * (1.0f + ((Rang / 100) * 2));

        TotalHP += BattleController.Instance.PlayerHPModificator;
        // Example: TotalHP 100 plus a modifier of 20, with Rang 10, gives (int)(120 * 1.2) = 144.
        // The int cast truncates any fraction.
        HP = (int)(TotalHP * (1.0f + ((Rang / 100) * 2)));

        // TotalHP takes the scaled value so that healing caps at the same maximum the UI was
        // given.
        TotalHP = HP;

        MainUI.Instance.SetHeroMaxHPValue(HP);
        Debug.Log("Created player: "+Name);
        Debug.Log("Created player rang: " + Rang);
    }

    /// <summary>
    /// Adds to the persisted rank, not to the Rang field, and writes the sum back, so the gain
    /// survives between sessions.
    /// </summary>
    public void AddRang(float amount)
    {
        Debug.Log("Add " + amount + "points to rang");
        Rang = PlayerPrefs.GetFloat(Name + "_Rang") + amount;
        PlayerPrefs.SetFloat(Name + "_Rang", Rang);
    }

    /// <summary>
    /// PlayerPrefs.GetFloat returns 0 for a missing key. A missing or non-positive stored rank is
    /// therefore replaced by 1 and saved, and the result is always at least 1.
    /// </summary>
    public float GetRang()
    {
        float r = PlayerPrefs.GetFloat(Name + "_Rang");
        Debug.Log("RANG: " + r);

        if (r > 0)
        {
            Rang = r;
        }
        else
        {
            Rang = 1;
            PlayerPrefs.SetFloat(Name + "_Rang", Rang);
        }

        return Rang;
    }

    public float GetMaxRang()
    {
        return MaxRang;
    }
    /// <summary>
    /// Reloads the rank and applies the rank factor to the current value of the Speed field.
    /// </summary>
    public float GetSpeed()
    {
        GetRang();
        return Speed * (1.0f + ((Rang / 100) * 2));
    }

    /// <summary>
    /// Uses MaxRang instead of the saved rank. With the default 20 the factor is 1.4.
    /// </summary>
    public float GetMaxSpeed()
    {
        return Speed * (1.0f + ((MaxRang / 100) * 2));
    }

    /// <summary>
    /// The int cast truncates before the result is returned as a float, so the value is always
    /// whole.
    /// </summary>
    public float GetHealth()
    {
        GetRang();
        return (int)(TotalHP * (1.0f + ((Rang / 100) * 2)));
    }

    public float GetMaxHealth()
    {
        return (int)(TotalHP * (1.0f + ((MaxRang / 100) * 2)));
    }
    /// <summary>
    /// Does nothing until CreatePlayer has assigned playerRigidbody. The checks run in order:
    /// death, then the melee lock, then the damage stagger.
    /// </summary>
    public void TryMoving(Vector2 movementVector)
    {
        if (playerRigidbody)
        {
            
            if (playerIsDead)
            {
                return;
            }

            // During a melee attack the body can still be turned, but only during the third hit,
            // while isMeele3rdAttack is set. Here vertical input picks the facing: y > 0 faces 0°,
            // y < 0 faces 180°.
            if(cantMove)
            {
                if(isMeele3rdAttack)
                {
                    if(movementVector.y > 0)
                    {
                        RotationBodyGO.transform.rotation = Quaternion.Euler(0, 0, 0);
                    }
                    else if(movementVector.y < 0)
                    {
                        RotationBodyGO.transform.rotation = Quaternion.Euler(0, 180, 0);
                    }
                }
                return;
            }

            if(cantPerform)
            {
                return;
            }

            // Velocity is the input times Speed, so a partial input (magnitude below 1) moves the
            // player more slowly.
            playerRigidbody.velocity = movementVector * Speed;
            // Any non-negative x with input present faces 0°, so purely vertical input faces
            // right. Negative x flips the body 180° around Y. With zero input the facing is left
            // as it was.
            if (playerRigidbody.velocity.x >= 0 && movementVector.magnitude > 0)
            {
                RotationBodyGO.transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            else if(movementVector.magnitude > 0)
            {
                RotationBodyGO.transform.rotation = Quaternion.Euler(0, 180, 0);
            }

            // Calling Walk or Idle every frame is harmless because PlayAnimation ignores a request
            // for the state already playing.
            if(movementVector.magnitude > 0)
            {
                PlayAnimation(PlayerAnimation.Walk);
            }
            else
            {
                PlayAnimation(PlayerAnimation.Idle);
            }

        }
    }

    void Start()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MapScene")
        {
            return;
        }

        CreatePlayer();
    }

    /// <summary>
    /// Damage is divided by defence and truncated. Example: 10 damage at defence 2 takes off 5 HP;
    /// 3 damage at defence 2 takes off 1.
    /// </summary>
    public void GetDamage(int damage)
    {

        if (invunerable)
        {
            return;
        }

        if(playerIsDead)
        {
            return;
        }

        // Stops the body on every hit that gets past the guards, before the HP check.
        playerRigidbody.velocity = Vector2.zero;
        HP -= (int)(damage / defence); 

        // The death path sets playerIsDead before invoking PlayerDeath, so any hit that arrives
        // during the callback returns early.
        if (HP <= 0)
        {
            SoundsController.Instance.PlaySound(Sounds.HeroKilled);
            playerIsDead = true;

            if (PlayerDeath != null)
            {
                PlayerDeath.Invoke();
            }

            PlayAnimation(PlayerAnimation.Death);

            StartCoroutine(playerDeathAnimationStopper());
        }
        else
        {
            // A melee swing is not interrupted by the hurt animation. Otherwise canSwitchAnimation
            // is forced true so GetDamage passes the lock check in PlayAnimation.
            if (currentAnimation != PlayerAnimation.MeeleAttack)
            {
                canSwitchAnimation = true;
                PlayAnimation(PlayerAnimation.GetDamage);
            }

            SoundsController.Instance.PlaySound(Sounds.HeroDamaged);
            // Starts a 0.3 s stagger that blocks movement, melee and animation changes.
            StartCoroutine(DamageGotController(0.3f));
        }

        // The UI receives the raw value, which can be zero or negative after a killing blow.
        MainUI.Instance.SetHeroHPValue(HP, true);
    }

    /// <summary>
    /// Finds the death clip by name, falling back to 1 s if it is not found. It waits until 0.05 s
    /// before the clip ends and then sets the animator speed to 0, so the body stays on the last
    /// pose.
    /// </summary>
    IEnumerator playerDeathAnimationStopper()
    {

        var ac = PlayerAnimator.runtimeAnimatorController;
        float animLength = 1;
        for (int a = 0; a < ac.animationClips.Length; a++)
        {
            if(ac.animationClips[a].name == "hero_dead_animation")
            {
                animLength = ac.animationClips[a].length;
                break;
            }
        }

        yield return new WaitForSeconds(animLength - 0.05f);
        PlayerAnimator.speed = 0;
    }

    bool cantPerform = false;
    /// <summary>
    /// TryMoving and AttackMeele both return early while cantPerform is set. canSwitchAnimation is
    /// held false for the same secs.
    /// </summary>
    IEnumerator DamageGotController(float secs)
    {
        cantPerform = true;
        canSwitchAnimation = false;
        yield return new WaitForSeconds(secs);
        canSwitchAnimation = true;
        cantPerform = false;
    }

    public PlayerMeeleCollider MeeleAttackCollider;
    public PlayerGun PlayerRangeGun;
    public GameObject meeleWeaponVisual;
    public GameObject rangeWeaponVisual;

    public SpriteRenderer RangeWeaponSpriteOneHand;
    public SpriteRenderer RangeWeaponSpriteTwoHans;

    public SpriteRenderer OneHandLeft;
    public SpriteRenderer OneHandRight;
    public SpriteRenderer OneHandLeft2;
    public SpriteRenderer TwoHandsLeft;
    public SpriteRenderer TwoHandsRight;


    [HideInInspector]
    public PlayerWeaponType currentWeapon = PlayerWeaponType.Meele;
    /// <summary>
    /// Ranged weapons cycled by currentWeaponIndex. TakeWeaponVisually and ChangeRangeWeapon index
    /// into this array, so it must not be empty.
    /// </summary>
    public RangeWeapon[] PlayerWeapons;
    public int currentWeaponIndex = 0;

    /// <summary>
    /// Hides the hand sprites by setting alpha to 0 instead of deactivating them. The Range branch
    /// picks one-hand or two-hand sprites from PlayerWeapons[currentWeaponIndex].WeaponHand. Unlike
    /// ChangeRangeWeapon, it does not reset the sprite transforms.
    /// </summary>
    void TakeWeaponVisually(PlayerWeaponType weapon)
    {
        currentWeapon = weapon;

        switch (currentWeapon)
        {
            case PlayerWeaponType.Meele:
                rangeWeaponVisual.gameObject.SetActive(false);
                meeleWeaponVisual.gameObject.SetActive(true);
                TwoHandsLeft.color = new Color(1, 1, 1, 0);
                TwoHandsRight.color = new Color(1, 1, 1, 0);

                OneHandLeft.color = new Color(1, 1, 1, 1);
                OneHandLeft2.color = new Color(1, 1, 1, 1);
                OneHandRight.color = new Color(1, 1, 1, 1);

                RangeWeaponSpriteOneHand.sprite = null;
                RangeWeaponSpriteTwoHans.sprite = null;

                break;
            case PlayerWeaponType.Range:
                if (PlayerWeapons[currentWeaponIndex].WeaponHand == RangeWeaponHand.OneHanded)
                {
                    TwoHandsLeft.color = new Color(1, 1, 1, 0);
                    TwoHandsRight.color = new Color(1, 1, 1, 0);

                    OneHandLeft.color = new Color(1, 1, 1, 1);
                    OneHandLeft2.color = new Color(1, 1, 1, 1);
                    OneHandRight.color = new Color(1, 1, 1, 1);

                    RangeWeaponSpriteOneHand.sprite = PlayerWeapons[currentWeaponIndex].GameSprite;
                    RangeWeaponSpriteTwoHans.sprite = null;
                }
                else
                {
                    TwoHandsLeft.color = new Color(1, 1, 1, 1);
                    TwoHandsRight.color = new Color(1, 1, 1, 1);

                    OneHandLeft.color = new Color(1, 1, 1, 0);
                    OneHandLeft2.color = new Color(1, 1, 1, 0);
                    OneHandRight.color = new Color(1, 1, 1, 0);

                    RangeWeaponSpriteOneHand.sprite = null;
                    RangeWeaponSpriteTwoHans.sprite = PlayerWeapons[currentWeaponIndex].GameSprite;
                }

                rangeWeaponVisual.gameObject.SetActive(true);
                meeleWeaponVisual.gameObject.SetActive(false);

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Three-hit combo. Each hit applies damage through the collider at once, waits (0.33, 0.36,
    /// then 0.5 s) and plays the sound. A press during the wait chains the next hit; otherwise the
    /// combo ends and the 1 s cooldown starts. Example: PlayerDamageModificator 3 and
    /// DamageIncreaser 2 give (5 + 3) * 2 = 16 per hit.
    /// </summary>
    IEnumerator meeleAttackController()
    {
        PlayerRigidbody.velocity = Vector2.zero;

        cantMove = true;
        canSwitchAnimation = false;
        MeeleAttackCollider.AttackMeele((5 + BattleController.Instance.PlayerDamageModificator) * DamageIncreaser);
        yield return new WaitForSeconds(0.33f);

        SoundsController.Instance.PlaySound(Sounds.MeeleAttack);

            // The queued press is used up here, so each further hit needs a new AttackMeele call
            // during the wait before it.
            if (meeleAttackContinueRequest)
            {
                meeleAttackContinueRequest = false;
            }
            else
            {
                cantMove = false;
                canSwitchAnimation = true;
                playerCurrentlyAttacksMeele = false;
                StartCoroutine(meeleAttackInterval());
                yield break;
            }

        cantMove = true;
        canSwitchAnimation = false;
        MeeleAttackCollider.AttackMeele((5 + BattleController.Instance.PlayerDamageModificator) * DamageIncreaser);
        yield return new WaitForSeconds(0.36f);

        SoundsController.Instance.PlaySound(Sounds.MeeleAttack);

        

            if (meeleAttackContinueRequest)
            {
                meeleAttackContinueRequest = false;
            }
            else
            {
                cantMove = false;
                canSwitchAnimation = true;
                playerCurrentlyAttacksMeele = false;
                StartCoroutine(meeleAttackInterval());
                yield break;
            }

        // Lets TryMoving turn the body by vertical input during the final hit.
        isMeele3rdAttack = true;
        cantMove = true;
        canSwitchAnimation = false;
        MeeleAttackCollider.AttackMeele((5 + BattleController.Instance.PlayerDamageModificator) * DamageIncreaser);
        yield return new WaitForSeconds(0.5f);

        SoundsController.Instance.PlaySound(Sounds.MeeleAttack);

        isMeele3rdAttack = false;

            // After the third hit the combo always ends, whatever was queued, and the state is
            // reset as in the early exits.
            cantMove = false;
            canSwitchAnimation = true;
            meeleAttackContinueRequest = false;
            playerCurrentlyAttacksMeele = false;
            StartCoroutine(meeleAttackInterval());
        
    }

    bool playerCurrentlyAttacksMeele = false;
    bool meeleAttackContinueRequest = false;
    bool isMeele3rdAttack = false;

    bool canAttackMeele = false;
    /// <summary>
    /// The first allowed press switches to the melee visual and starts the combo. A press while the
    /// combo runs only queues the next hit. The check runs on stagger, death and cooldown first.
    /// </summary>
    public void AttackMeele()
    {
        if(cantPerform || playerIsDead)
        {
            return;
        }

        // canAttackMeele is cleared for the 1 s cooldown that follows each combo.
        if(!canAttackMeele)
        {
            return;
        }

        if(!playerCurrentlyAttacksMeele)
        {
            TakeWeaponVisually(PlayerWeaponType.Meele);
            PlayAnimation(PlayerAnimation.MeeleAttack);
            playerCurrentlyAttacksMeele = true;
            meeleAttackContinueRequest = false;
            StartCoroutine(meeleAttackController());
        }
        else
        {
            meeleAttackContinueRequest = true;
        }
    }

    Coroutine attackHolderCoroutine;
    /// <summary>
    /// The parameter's value is copied straight into cantMove. The default false leaves movement
    /// free and only blocks animation switching for secs; passing true also blocks movement.
    /// </summary>
    IEnumerator attackHolder(float secs, bool canMove = false)
    {
        cantMove = canMove;
        canSwitchAnimation = false;
        yield return new WaitForSeconds(secs);
        canSwitchAnimation = true;
        cantMove = false;
    }

    /// <summary>
    /// canAttackMeele stays false for 1 s after each combo ends.
    /// </summary>
    IEnumerator meeleAttackInterval()
    {
        canAttackMeele = false;
        yield return new WaitForSeconds(1f);
        canAttackMeele = true;
    }

    /// <summary>
    /// With null, this advances the index cyclically, for example from 2 back to 0 with three
    /// weapons, then updates the gun, the UI and the sprites. An empty array makes the integer
    /// modulo throw DivideByZeroException. With a weapon passed in, only the visuals are laid out
    /// for it; the index and the gun stay unchanged.
    /// </summary>
    public void ChangeRangeWeapon(RangeWeapon directWeapon = null)
    {
       
        if(directWeapon == null)
        {
            currentWeaponIndex++;
            currentWeaponIndex %= PlayerWeapons.Length;

            Debug.LogError("weapon changed:" + currentWeaponIndex);

            PlayerRangeGun.ChangeCurrentWeapon(PlayerWeapons[currentWeaponIndex]);

            MainUI.Instance.SetWeaponWisually(PlayerWeapons[currentWeaponIndex]);

            rangeWeaponVisual.gameObject.SetActive(true);
            meeleWeaponVisual.gameObject.SetActive(false);
            if (PlayerWeapons[currentWeaponIndex].WeaponHand == RangeWeaponHand.OneHanded)
            {


                TwoHandsLeft.color = new Color(1, 1, 1, 0);
                TwoHandsRight.color = new Color(1, 1, 1, 0);

                OneHandLeft.color = new Color(1, 1, 1, 1);
                OneHandLeft2.color = new Color(1, 1, 1, 1);
                OneHandRight.color = new Color(1, 1, 1, 1);

                RangeWeaponSpriteOneHand.sprite = PlayerWeapons[currentWeaponIndex].GameSprite;

                // Transforms are reset to their defaults first because the per-weapon offsets
                // below are added with +=. Without the reset, offsets would pile up over repeated
                // switches.
                RangeWeaponSpriteOneHand.gameObject.transform.localScale = Vector3.one;
                RangeWeaponSpriteOneHand.gameObject.transform.localPosition = new Vector3(2.44f, -1.18f);
                TwoHandsLeft.gameObject.transform.localPosition = Vector3.zero;
                TwoHandsLeft.gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
                TwoHandsLeft.gameObject.transform.localScale = Vector3.one * 0.5f;

                // A Scale of 0 means keep the unit scale set just above. The same rule holds for
                // KultyapaScale.
                if (!PlayerWeapons[currentWeaponIndex].Scale.Equals(0))
                {
                    RangeWeaponSpriteOneHand.gameObject.transform.localScale = Vector3.one * PlayerWeapons[currentWeaponIndex].Scale;
                }
                RangeWeaponSpriteOneHand.gameObject.transform.localPosition += new Vector3(PlayerWeapons[currentWeaponIndex].XpositionDelta, PlayerWeapons[currentWeaponIndex].YpositionDelta);
                TwoHandsLeft.gameObject.transform.localPosition += new Vector3(PlayerWeapons[currentWeaponIndex].KultyapaPositionXDelta, PlayerWeapons[currentWeaponIndex].KultyapaPositionYDelta);
                TwoHandsLeft.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, PlayerWeapons[currentWeaponIndex].KultyapaRotationDelta));
                if (!PlayerWeapons[currentWeaponIndex].KultyapaScale.Equals(0))
                {
                    TwoHandsLeft.transform.localScale = Vector3.one * PlayerWeapons[currentWeaponIndex].KultyapaScale;
                }


                RangeWeaponSpriteTwoHans.sprite = null;
            }
            else
            {
                TwoHandsLeft.color = new Color(1, 1, 1, 1);
                TwoHandsRight.color = new Color(1, 1, 1, 1);

                OneHandLeft.color = new Color(1, 1, 1, 0);
                OneHandLeft2.color = new Color(1, 1, 1, 0);
                OneHandRight.color = new Color(1, 1, 1, 0);

                RangeWeaponSpriteOneHand.sprite = null;
                RangeWeaponSpriteTwoHans.gameObject.transform.localScale = Vector3.one;
                RangeWeaponSpriteTwoHans.gameObject.transform.localPosition = new Vector3(0.21f, -1.63f);

                TwoHandsLeft.gameObject.transform.localPosition = Vector3.zero;
                TwoHandsLeft.gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
                TwoHandsLeft.gameObject.transform.localScale = Vector3.one * 0.5f;

                if (!PlayerWeapons[currentWeaponIndex].Scale.Equals(0))
                {
                    RangeWeaponSpriteTwoHans.gameObject.transform.localScale = Vector3.one * PlayerWeapons[currentWeaponIndex].Scale;
                }
                RangeWeaponSpriteTwoHans.gameObject.transform.localPosition += new Vector3(PlayerWeapons[currentWeaponIndex].XpositionDelta, PlayerWeapons[currentWeaponIndex].YpositionDelta);
                TwoHandsLeft.gameObject.transform.localPosition += new Vector3(PlayerWeapons[currentWeaponIndex].KultyapaPositionXDelta, PlayerWeapons[currentWeaponIndex].KultyapaPositionYDelta);
                TwoHandsLeft.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, PlayerWeapons[currentWeaponIndex].KultyapaRotationDelta));
                if (!PlayerWeapons[currentWeaponIndex].KultyapaScale.Equals(0))
                {
                    TwoHandsLeft.transform.localScale = Vector3.one * PlayerWeapons[currentWeaponIndex].KultyapaScale;
                }

                RangeWeaponSpriteTwoHans.sprite = PlayerWeapons[currentWeaponIndex].GameSprite;

            }

        }
        else
        {
            rangeWeaponVisual.gameObject.SetActive(true);
            meeleWeaponVisual.gameObject.SetActive(false);
            if (directWeapon.WeaponHand == RangeWeaponHand.OneHanded)
            {


                TwoHandsLeft.color = new Color(1, 1, 1, 0);
                TwoHandsRight.color = new Color(1, 1, 1, 0);

                OneHandLeft.color = new Color(1, 1, 1, 1);
                OneHandLeft2.color = new Color(1, 1, 1, 1);
                OneHandRight.color = new Color(1, 1, 1, 1);

                RangeWeaponSpriteOneHand.sprite = directWeapon.GameSprite;
                // Only this path moves the one-hand sprite to the "UI" layer. The cycling path
                // leaves the sprite's layer unchanged.
                RangeWeaponSpriteOneHand.gameObject.layer = LayerMask.NameToLayer("UI");
                RangeWeaponSpriteOneHand.gameObject.transform.localScale = Vector3.one;
                RangeWeaponSpriteOneHand.gameObject.transform.localPosition = new Vector3(2.44f, -1.18f);
                TwoHandsLeft.gameObject.transform.localPosition = Vector3.zero;
                TwoHandsLeft.gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
                TwoHandsLeft.gameObject.transform.localScale = Vector3.one * 0.5f;

                if (!directWeapon.Scale.Equals(0))
                {
                    RangeWeaponSpriteOneHand.gameObject.transform.localScale = Vector3.one * directWeapon.Scale;
                }
                RangeWeaponSpriteOneHand.gameObject.transform.localPosition += new Vector3(directWeapon.XpositionDelta, directWeapon.YpositionDelta);
                TwoHandsLeft.gameObject.transform.localPosition += new Vector3(directWeapon.KultyapaPositionXDelta, directWeapon.KultyapaPositionYDelta);
                TwoHandsLeft.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, directWeapon.KultyapaRotationDelta));
                if (!directWeapon.KultyapaScale.Equals(0))
                {
                    TwoHandsLeft.transform.localScale = Vector3.one * directWeapon.KultyapaScale;
                }

                

                RangeWeaponSpriteTwoHans.sprite = null;
            }
            else
            {
                TwoHandsLeft.color = new Color(1, 1, 1, 1);
                TwoHandsRight.color = new Color(1, 1, 1, 1);

                OneHandLeft.color = new Color(1, 1, 1, 0);
                OneHandLeft2.color = new Color(1, 1, 1, 0);
                OneHandRight.color = new Color(1, 1, 1, 0);

                RangeWeaponSpriteOneHand.sprite = null;
                RangeWeaponSpriteTwoHans.gameObject.transform.localScale = Vector3.one;
                RangeWeaponSpriteTwoHans.gameObject.transform.localPosition = new Vector3(0.21f, -1.63f);

                TwoHandsLeft.gameObject.transform.localPosition = Vector3.zero;
                TwoHandsLeft.gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
                TwoHandsLeft.gameObject.transform.localScale = Vector3.one * 0.5f;

                if (!directWeapon.Scale.Equals(0))
                {
                    RangeWeaponSpriteTwoHans.gameObject.transform.localScale = Vector3.one * directWeapon.Scale;
                }
                RangeWeaponSpriteTwoHans.gameObject.transform.localPosition += new Vector3(directWeapon.XpositionDelta, directWeapon.YpositionDelta);
                TwoHandsLeft.gameObject.transform.localPosition += new Vector3(directWeapon.KultyapaPositionXDelta, directWeapon.KultyapaPositionYDelta);
                TwoHandsLeft.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, directWeapon.KultyapaRotationDelta));
                if (!directWeapon.KultyapaScale.Equals(0))
                {
                    TwoHandsLeft.transform.localScale = Vector3.one * directWeapon.KultyapaScale;
                }


                RangeWeaponSpriteTwoHans.sprite = directWeapon.GameSprite;
            }
        }
    }

    /// <summary>
    /// The visual switches to the ranged weapon even if Shoot fails; the animation and the lock
    /// only follow a successful shot. The walking variant is used whenever the body has any
    /// velocity.
    /// </summary>
    public void AttackRange()
    {
        if (playerIsDead)
            return;
        TakeWeaponVisually(PlayerWeaponType.Range);
        if (PlayerRangeGun.Shoot())
        {
            // Each successful shot blocks animation switching for this long.
            float secs = 0.45f;

            
            switch (PlayerRangeGun.CurrentWeapon.WeaponType)
            {
                case RangeWeaponType.Pistol:

                    if(Mathf.Abs(PlayerRigidbody.velocity.magnitude) > 0)
                    {
                        PlayAnimation(PlayerAnimation.RangeAttackWalking);
                    }
                    else
                    {
                        PlayAnimation(PlayerAnimation.RangeAttack);
                    }
                    break;
                case RangeWeaponType.Automatic:
                    if (Mathf.Abs(PlayerRigidbody.velocity.magnitude) > 0)
                    {
                        PlayAnimation(PlayerAnimation.RangeAttack2Walking);
                    }
                    else
                    {
                        PlayAnimation(PlayerAnimation.RangeAttack2);
                    }
                    break;
                case RangeWeaponType.Shotgun:
                    if (Mathf.Abs(PlayerRigidbody.velocity.magnitude) > 0)
                    {
                        PlayAnimation(PlayerAnimation.RangeAttackW3alking);
                    }
                    else
                    {
                        PlayAnimation(PlayerAnimation.RangeAttack3);
                    }
                    break;
            }

            // Any running lock is stopped first, so rapid shots extend the lock instead of letting
            // an earlier coroutine end it too soon.
            if (attackHolderCoroutine != null)
            {
                StopCoroutine(attackHolderCoroutine);
                attackHolderCoroutine = null;
            }
            attackHolderCoroutine = StartCoroutine(attackHolder(secs));
        }
    }

    [HideInInspector]
    public Action PlayerTouchEndOfMission;

    public Animator PlayerAnimator;

    /// <summary>
    /// While false, PlayAnimation refuses every non-attack animation except Death.
    /// </summary>
    bool canSwitchAnimation;
    PlayerAnimation currentAnimation = PlayerAnimation.Idle;

    enum PlayerAnimation
    {
        Idle,
        Walk,
        MeeleAttack,
        RangeAttack,
        RangeAttack2,
        RangeAttack3,
        RangeAttackWalking,
        RangeAttack2Walking,
        RangeAttackW3alking,
        GetDamage,
        Death
    }

    /// <summary>
    /// Walk sets the animator's AnimationSpeed to Speed / 1.3, so Speed 2.6 plays at 2×; every
    /// other animation plays at 1. Attack animations skip the repeat and lock checks, so they
    /// retrigger on each call. A hurt request never replaces a running melee attack.
    /// </summary>
    void PlayAnimation(PlayerAnimation animation)
    {
        if(animation == PlayerAnimation.Walk)
        {
            PlayerAnimator.SetFloat("AnimationSpeed", Speed/1.3f);
        }
        else
        {
            PlayerAnimator.SetFloat("AnimationSpeed", 1);
        }

        if (animation != PlayerAnimation.RangeAttack
            && animation != PlayerAnimation.RangeAttack2
            && animation != PlayerAnimation.RangeAttack3
            && animation != PlayerAnimation.MeeleAttack
            && animation != PlayerAnimation.RangeAttackWalking
            && animation != PlayerAnimation.RangeAttack2Walking
            && animation != PlayerAnimation.RangeAttackW3alking
            )
        {
            if (currentAnimation == animation)
            {
                return;
            }
            if(animation != PlayerAnimation.Death && !canSwitchAnimation)
            {
                return;
            }
        }

        // Also applies when GetDamage has just forced canSwitchAnimation true, so the swing keeps
        // its lock.
        if(currentAnimation == PlayerAnimation.MeeleAttack && animation == PlayerAnimation.GetDamage)
        {
            return;
        }

        // Recorded even when no Animator is assigned, so later repeat checks compare against this
        // value.
        currentAnimation = animation;

        if (PlayerAnimator)
        {
            string triggerName = string.Empty;

            switch (animation)
            {
                case PlayerAnimation.Idle:
                    
                    triggerName = "Idle";

                    canSwitchAnimation = true;
                    break;
                case PlayerAnimation.Walk:
                    triggerName = "Walk";
                    canSwitchAnimation = true;
                    break;
                case PlayerAnimation.MeeleAttack:
                    triggerName = "MeeleAttack";
                    canSwitchAnimation = false;
                    break;
                // Ranged attacks leave canSwitchAnimation as it is; AttackRange locks it through
                // attackHolder.
                case PlayerAnimation.RangeAttack:
                    triggerName = "RangeAttack";
                    break;
                case PlayerAnimation.RangeAttack2:
                    triggerName = "RangeAttack2";
                    break;
                case PlayerAnimation.RangeAttack3:
                    triggerName = "RangeAttack3";
                    break;
                case PlayerAnimation.RangeAttackWalking:
                    triggerName = "RangeAttackWalking";
                    break;
                case PlayerAnimation.RangeAttack2Walking:
                    triggerName = "RangeAttack2Walking";
                    break;
                case PlayerAnimation.RangeAttackW3alking:
                    // The trigger is "RangeAttack3Walking" even though the enum member is spelled
                    // differently.
                    triggerName = "RangeAttack3Walking";
                    break;
                case PlayerAnimation.GetDamage:
                    triggerName = "GetDamage";
                    canSwitchAnimation = false;
                    break;
                case PlayerAnimation.Death:
                    triggerName = "Death";
                    canSwitchAnimation = false;
                    break;
                default:
                    triggerName = "Idle";
                    canSwitchAnimation = true;
                    break;
            }

            PlayerAnimator.SetTrigger(triggerName);
        }
    }

    /// <summary>
    /// Pushes the rank every frame. The maximum shown is the rank rounded up, so Rang 3.2 shows 3.2
    /// out of 4.
    /// </summary>
    private void Update()
    {
        MainUI.Instance.SetHeroMaxXPValue((int)Mathf.Ceil(Rang));
        MainUI.Instance.SetHeroXPValue(Rang);
    }

    public void AddAmmoAmount(int amount)
    {
        PlayerRangeGun.AddGunSomeAmmo(amount);
    }

    /// <summary>
    /// Heals by a percentage of TotalHP and clamps at TotalHP. Example: TotalHP 144 at 25% adds 36.
    /// </summary>
    public void RecoverHPPrecentage(int percents)
    {
        int addHp = (int)(((float)TotalHP * percents) / 100);
        HP += addHp;
        if (HP >= TotalHP)
        {
            HP = TotalHP;
        }

        MainUI.Instance.SetHeroHPValue(HP, false);
        SoundsController.Instance.PlaySound(Sounds.BoostHeal);
    }

    bool canIncreaseSpeed = true;
    /// <summary>
    /// Only one speed boost runs at a time; calls during an active boost are ignored, including
    /// their sound.
    /// </summary>
    public void IncreaseSpeed(float increaser, float secs)
    {
        if (!canIncreaseSpeed)
        {
            return;
        }
        SoundsController.Instance.PlaySound(Sounds.BoostSpeed);
        StartCoroutine(speedIncreaser(increaser, secs));
    }

    /// <summary>
    /// Saves and restores the Speed it saw at the start. Example: 6 * 1.5 = 9 for sec seconds, then
    /// back to 6.
    /// </summary>
    IEnumerator speedIncreaser(float increaser, float sec)
    {
        canIncreaseSpeed = false;
        float oldSpeed = Speed;
        Speed *= increaser;

        yield return new WaitForSeconds(sec);
        Speed = oldSpeed;

        canIncreaseSpeed = true;
    }

    public bool canIncreaseDefence = true;
    /// <summary>
    /// Ignored while a defence boost is active, as with the speed boost.
    /// </summary>
    public void IncreaseDefence(float increaser, float secs)
    {
        if (!canIncreaseDefence)
        {
            return;
        }
        SoundsController.Instance.PlaySound(Sounds.BoostDefence);
        StartCoroutine(defenceIncreaser(increaser, secs));
    }

    /// <summary>
    /// Sets defence to increaser instead of multiplying it, so 2 halves damage for sec seconds.
    /// Afterwards defence goes back to exactly 1.
    /// </summary>
    IEnumerator defenceIncreaser(float increaser, float sec)
    {
        canIncreaseDefence = false;
        defence = increaser;
        

        yield return new WaitForSeconds(sec);
        defence = 1;
        
        canIncreaseDefence = true;
    }

    /// <summary>
    /// Multiplier on melee hit damage in meeleAttackController. damageIncreaser sets it and then
    /// resets it to 1.
    /// </summary>
    public int DamageIncreaser = 1;
    public bool canIncreaseDamage = true;
    public void IncreaseDamage(int increaser, float secs)
    {
        if (!canIncreaseDamage)
        {
            return;
        }
        SoundsController.Instance.PlaySound(Sounds.BoostDamage);
        StartCoroutine(damageIncreaser(increaser, secs));
    }

    /// <summary>
    /// Replaces the multiplier for sec seconds. Like the other boosts, it blocks a second damage
    /// boost until it ends.
    /// </summary>
    IEnumerator damageIncreaser(int increaser, float sec)
    {
        canIncreaseDamage = false;
        DamageIncreaser = increaser;


        yield return new WaitForSeconds(sec);
        DamageIncreaser = 1;

        canIncreaseDamage = true;
    }
}
