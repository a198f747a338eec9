/*
 * Drives one enemy in battle. Start adds the battle's HP, damage and speed modifiers, turns the
 * enemy to face the player and keeps it invulnerable for 1.93 s. After that, followPlayer walks
 * toward the player and hands over to attackPlayer once the enemy is in range and lined up
 * vertically; attackPlayer hands back when the player leaves. Non-lethal hits stop whichever loop
 * is running and run getDamage, which then resumes following. Lethal damage goes through Die,
 * which notifies listeners and plays a timed death sequence before the object is destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Enemy : MonoBehaviour {
    /// <summary>
    /// Each value except Spawn maps to an animator trigger name in PlayAnimation.
    /// </summary>
    private enum EnemyAnimations {
        Walk,
        Attack,
        GetDamage,
        Die,
        Die2,
        Die3,
        Die4,
        Spawn,
    }

    public float Speed;
    public int HP;
    public int AttackDamage;
    public float AttackInterval;
    public float DistanceToAttack;
    /// <summary>
    /// Passed to Player.AddRang when this enemy dies.
    /// </summary>
    public float PlayerFee;
    private Rigidbody2D EnemyRigidbody;
    public GameObject BodyRotationGO;
    private EnemyLayerSolver layerSolver;

    [Header("Check if Boss")]
    public bool IsBoss = false;

    public PlayerCharacter Player;
    /// <summary>
    /// The coroutine handles let GetDamage and Die stop whichever loop is running. Each loop clears
    /// its own handle before it starts the next one.
    /// </summary>
    private Coroutine follower;
    private Coroutine attacker;
    private Coroutine gotDamager;
    /// <summary>
    /// Set to false while the hit reaction plays. followPlayer then leaves the velocity unchanged,
    /// and attackPlayer makes no attack.
    /// </summary>
    private bool canFollowAttack;
    private bool directionOnRight;
    /// <summary>
    /// Starts true, so hits that land before the spawn delay ends are ignored.
    /// </summary>
    private bool invunerable = true;

    private float distanceToPlayer;
    private Vector2 movementVector;

    private bool isDead;

    public Action DeathAction;

    public Animator EnemyAnimator;
    private EnemyAnimations CurrentAnimation = EnemyAnimations.Walk;
    /// <summary>
    /// Set once a death animation starts, so that later Walk, Attack or Hit calls cannot replace
    /// it.
    /// </summary>
    private bool allNewAnimationBlocked = false;

    void Start() {
        // In MapScene the method returns before any rigidbody lookup or coroutine, so the enemy
        // only plays its walk animation there.
        if (SceneManager.GetActiveScene().name == "MapScene") {
            EnemyAnimator.SetTrigger("Walk");
            return;
        }
        layerSolver = GetComponent<EnemyLayerSolver>();
        allNewAnimationBlocked = false;
        EnemyRigidbody = GetComponent<Rigidbody2D>();
        Player = BattleController.Instance.Player;
        canFollowAttack = true;
        isDead = false;
        CurrentAnimation = EnemyAnimations.Spawn;

        // The modifiers are added to the inspector values. For example, HP 10 with a modifier of 5
        // gives 15.
        HP += BattleController.Instance.ZombieHPModificator;
		AttackDamage += BattleController.Instance.ZombieDamageModificator;
		Speed += BattleController.Instance.ZombieSpeedModificator;

        StartCoroutine(SpawnAnimationHolder());
    }

    private IEnumerator SpawnAnimationHolder() {
        invunerable = true;
        // A Y rotation of 180° mirrors the body, so the enemy faces left when the player is to its
        // left.
        if (BattleController.Instance.Player.PlayerRigidbody.position.x > EnemyRigidbody.position.x) {
            BodyRotationGO.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
	        layerSolver.SolveRotation(1f);
	        directionOnRight = true;
        }
        else {
	        BodyRotationGO.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			layerSolver.SolveRotation(-1f);
	        directionOnRight = false;
        }
        CurrentAnimation = EnemyAnimations.Spawn;

        // The spawn animation gets a fixed 1.93 s, and the enemy takes no damage during it.
        yield return new WaitForSeconds(1.93f);
        invunerable = false;
        follower = StartCoroutine(followPlayer());
    }

    private IEnumerator followPlayer() {
        while (true) {
            distanceToPlayer = Vector2.Distance(EnemyRigidbody.position, BattleController.Instance.Player.PlayerRigidbody.position);
            if (distanceToPlayer <= DistanceToAttack) {
                var dif = Mathf.Abs(EnemyRigidbody.position.y - BattleController.Instance.Player.PlayerRigidbody.position.y);
                // When the enemy is in range but more than 0.2 off vertically, it moves straight
                // up or down to line up. For example, enemy y 1.0 and player y 0.5 give a sign of
                // +1 and a velocity of (0, −Speed).
                if (dif > 0.2f) {
                    if (canFollowAttack) {
                        var relPos = (Mathf.Sign(EnemyRigidbody.position.y - BattleController.Instance.Player.PlayerRigidbody.position.y));
                        EnemyRigidbody.velocity = new Vector2(0, -relPos * Speed);
	                    PlayAnimation(EnemyAnimations.Walk);
                    }
                }
                else {
                    // The handle is cleared before the attack loop starts, so a later GetDamage
                    // does not try to stop this finished coroutine.
                    follower = null;
                    attacker = StartCoroutine(attackPlayer());
					EnemyRigidbody.velocity = Vector2.zero;
                    yield break;
                }
            }
            else {
                if (canFollowAttack) {
	                PlayAnimation(EnemyAnimations.Walk);
                    EnemyRigidbody.velocity = -(EnemyRigidbody.position - BattleController.Instance.Player.PlayerRigidbody.position).normalized * Speed;
                    if (EnemyRigidbody.velocity.x > 0) {
                        BodyRotationGO.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                        directionOnRight = true;
                    }
                    else {
                        BodyRotationGO.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
                        if (directionOnRight) {
                            directionOnRight = false;
                        }
                    }
	                // SolveRotation picks the side from the player's position, not from the value
	                // passed in.
	                GetComponent<EnemyLayerSolver>().SolveRotation(EnemyRigidbody.velocity.x);

                }
            }
            yield return new WaitForSeconds(0.2f);
        }
    }

    private IEnumerator attackPlayer() {
        while (true) {
            if (canFollowAttack) {
                distanceToPlayer = Vector2.Distance(EnemyRigidbody.position, BattleController.Instance.Player.PlayerRigidbody.position);
                // The vertical gap that ends an attack (0.4) is wider than the gap needed to start
                // one (0.2). An enemy attacking at a gap of 0.3 therefore keeps attacking instead
                // of switching back and forth every tick.
                if (distanceToPlayer > DistanceToAttack || Mathf.Abs(EnemyRigidbody.position.y - BattleController.Instance.Player.PlayerRigidbody.position.y) > 0.4f) {
                    attacker = null;
                    follower = StartCoroutine(followPlayer());
                    yield break;
                }

	            PlayAnimation(EnemyAnimations.Attack);
                
	            if (BattleController.Instance.Player.PlayerRigidbody.position.x < EnemyRigidbody.position.x) {
                    BodyRotationGO.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
                    directionOnRight = true;
		            GetComponent<EnemyLayerSolver>().SolveRotation(-1f);

                } else {
                    BodyRotationGO.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
					GetComponent<EnemyLayerSolver>().SolveRotation(1f);
                }

                // Damage lands at the start of each cycle, and the next one comes AttackInterval
                // seconds later.
                BattleController.Instance.Player.GetDamage(AttackDamage);
	            SoundsController.Instance.PlaySound(Sounds.ZombieHit);

	            directionOnRight = false;
                yield return new WaitForSeconds(AttackInterval);
            }
        }
    }

    private IEnumerator getDamage() {
        canFollowAttack = false;
	    PlayAnimation(EnemyAnimations.GetDamage);
	    // The state length is only a fallback. A clip named zomby_hit_animation overrides it, and
	    // bosses always use 0.5 s.
	    var animLength = EnemyAnimator.GetCurrentAnimatorStateInfo(0).length;
	    var ac = EnemyAnimator.runtimeAnimatorController;
	    for (int i = 0; i < ac.animationClips.Length; i++) {
		    if (ac.animationClips[i].name == "zomby_hit_animation") {
				animLength = ac.animationClips[i].length;
			    break;
		    }
	    }
	    if (IsBoss) {
		    animLength = 0.5f;
	    }
        // Resumes slightly before the clip ends. For example, a 0.6 s clip gives a 0.55 s pause.
        yield return new WaitForSeconds(animLength - 0.05f);

        gotDamager = null;
        canFollowAttack = true;
        // Always resumes following, even if the enemy was attacking before the hit. followPlayer
        // switches back to attacking on its first tick if the enemy is still in range.
        follower = StartCoroutine(followPlayer());
    }

    private IEnumerator dieAndDestroySelf(int damageDealt) {
        Player.AddRang(PlayerFee);
		SoundsController.Instance.PlaySound(Sounds.ZombieDeath);
        // Integer Random.Range excludes the upper bound, so this gives 1 or 2.
        int animationNumber = UnityEngine.Random.Range(1, 3);
		
        // Range(1, 4) gives 1 to 3, so each override below has a 2-in-3 chance. The checks run in
        // order and a later one wins: a shotgun can pick 3, and then melee or damage of 20 or more
        // can change it to 4.
        if (BattleController.Instance.Player.PlayerRangeGun.CurrentWeapon.WeaponType == RangeWeaponType.Shotgun) {
            int animationBreakerForShotgun = UnityEngine.Random.Range(1, 4);
            if (animationBreakerForShotgun <= 2) {
                animationNumber = 3;
            }
        }
        if (BattleController.Instance.Player.currentWeapon == PlayerWeaponType.Meele) {
            int animationBreakerForGun = UnityEngine.Random.Range(1, 4);
            if (animationBreakerForGun <= 2) {
                animationNumber = 4;
            }
        }
        if (damageDealt >= 20) {
            int animationBreakerForBigDamage = UnityEngine.Random.Range(1, 4);
            if (animationBreakerForBigDamage <= 2) {
                animationNumber = 4;
            }
        }

		// The death animation plays, then the animator freezes on its last frame, and the object
		// is destroyed 2.7 s after the sequence began. For example, Death2 freezes at 0.9 s and is
		// destroyed 1.8 s later; a boss freezes at 1.5 s and is destroyed 1.2 s later.
		float totalTimeTillDestroy = 2.7f;
        float animationLength = 1f;
        switch (animationNumber) {
            case 1:
                animationLength = 1f;
                PlayAnimation(EnemyAnimations.Die);
                break;
            case 2:
                animationLength = 0.9f;
                PlayAnimation(EnemyAnimations.Die2);
                break;
            case 3:
                animationLength = 1.1f;
                PlayAnimation(EnemyAnimations.Die3);
                break;
            case 4:
                animationLength = 1f;
                PlayAnimation(EnemyAnimations.Die4);
                break;
            default:
                break;
        }
		// The block is set after the death trigger so that the death animation itself still plays.
		allNewAnimationBlocked = true;
	    if (IsBoss) {
		    animationLength = 1.5f;
	    }
        yield return new WaitForSeconds(animationLength);

        EnemyAnimator.speed = 0;

        yield return new WaitForSeconds(totalTimeTillDestroy - animationLength);

        Destroy(gameObject);
    }

    /// <summary>
    /// Uses the same condition that GetDamage checks before applying damage.
    /// </summary>
    public bool EnemyCantBeDamaged {
        get { return isDead || invunerable; }
    }

    public void GetDamage(int damage) {
        // Damage is ignored while the enemy is dead or still spawning.
        if (isDead || invunerable) return;
        HP -= damage;
        if (HP <= 0) {
            Die(damage);
        }
        else {
			EnemyRigidbody.velocity = Vector2.zero;
			if (follower != null) {
                StopCoroutine(follower);
                follower = null;
            }
            if (attacker != null) {
                StopCoroutine(attacker);
                attacker = null;
            }
            // A hit during an earlier hit reaction restarts it, so the pause is measured from the
            // latest hit.
            if (gotDamager != null) {
                StopCoroutine(gotDamager);
                gotDamager = null;
            }
            gotDamager = StartCoroutine(getDamage());
        }
    }

    private void Die(int damageDealt) {
        Debug.LogError("death");
        // isDead is set before the callbacks run, so any damage they cause to this enemy is
        // ignored.
        isDead = true;
        EnemyRigidbody.velocity = Vector2.zero;
        if (follower != null) {
            StopCoroutine(follower);
            follower = null;
        }
        if (attacker != null) {
            StopCoroutine(attacker);
            attacker = null;
        }
        if (gotDamager != null) {
            StopCoroutine(gotDamager);
            gotDamager = null;
        }
        if (this.DeathAction != null) {
            DeathAction.Invoke();
        }
        if (BattleController.Instance.OnEnemyDeath != null) {
            BattleController.Instance.OnEnemyDeath.Invoke(this);
        }
        StartCoroutine(dieAndDestroySelf(damageDealt));
    }
    
    private void PlayAnimation(EnemyAnimations animation) {
	    if (allNewAnimationBlocked) return;
	    // A repeated Walk is skipped so its trigger is not set again every tick. Attack and
	    // GetDamage fire every time, so each swing and each hit replays.
	    if (CurrentAnimation == animation && animation != EnemyAnimations.Attack && animation != EnemyAnimations.GetDamage) return;
        string animationString = string.Empty;
        CurrentAnimation = animation;
        switch (animation) {
            case EnemyAnimations.Spawn:
                break;
            case EnemyAnimations.Walk:
                animationString = "Walk";
                break;
            case EnemyAnimations.GetDamage:
                animationString = "Hit";
                break;
            case EnemyAnimations.Attack:
                animationString = "Attack";
                break;
            case EnemyAnimations.Die:
                animationString = "Death";
                break;
            case EnemyAnimations.Die2:
                animationString = "Death2";
                break;
            case EnemyAnimations.Die3:
                animationString = "Death3";
                break;
            case EnemyAnimations.Die4:
                animationString = "Death4";
                break;
            default:
                animationString = "Walk";
                break;
        }
        // The walk animation plays at a rate equal to the movement Speed, and every other
        // animation plays at 1.
        if (animationString == "Walk") {
            EnemyAnimator.SetFloat("AnimationSpeed", Speed);
        }
        else {
            EnemyAnimator.SetFloat("AnimationSpeed", 1f);
        }
        EnemyAnimator.SetTrigger(animationString);
    }

    private void Update() {
    }
}
