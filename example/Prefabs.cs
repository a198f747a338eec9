/*
 * Builds in code the prefabs that the scenes load by path or take through fields, and hands them
 * to Host. Register registers most of them under "Prefabs/..." resource paths. It keeps the coin
 * and the four boost effects in properties that BattleScene.Build gives to BattleController, so
 * Register must run before it. The private builders add a Rigidbody2D, BoxCollider2D sizes and
 * scripts with their tuning values. Art adds a named sprite child at a given depth, and Animated
 * gives an Animator a single named clip.
 */
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The game's prefabs as its asset folder holds them: heroes, enemies, the quest container and
    /// its item, bullets, rocket, effects, casing, flash and locations, registered under the
    /// resource paths the data names; those referenced only by fields are kept here.
    /// </summary>
    public static class Prefabs
    {
        /// <summary>The coin an enemy drops (BattleController.CoinPrefab).</summary>
        public static GameObject Coin { get; private set; }
        /// <summary>
        /// Like the other prefab properties, this is set only by Register and stays null until
        /// Register has run.
        /// </summary>
        public static GameObject HealEffect { get; private set; }
        public static GameObject SpeedEffect { get; private set; }
        public static GameObject DamageEffect { get; private set; }
        public static GameObject DefenceEffect { get; private set; }

        /// <summary>
        /// Each call builds a separate object. Prefabs nested inside others, such as the crate's
        /// loot and the rocket's splash, are created by their builders and never registered under a
        /// path.
        /// </summary>
        public static void Register()
        {
            // The hero arguments are name, display name, HP, speed and woman flag: the heroine has
            // 80 HP and speed 3.5, against 100 HP and speed 3.
            Host.RegisterPrefab("Prefabs/Hero", Hero("Hero", "Гоша", 100, 3f, false));
            Host.RegisterPrefab("Prefabs/Heroine", Hero("Heroine", "Даша", 80, 3.5f, true));
            // The enemy arguments are speed, HP, damage, attack interval, attack distance, player
            // fee and boss flag. Mini is fastest at 2.5 with 10 HP, Tank slowest at 0.8 with 120
            // HP, and Boss has 300.
            Host.RegisterPrefab("Prefabs/Zombie", Enemy("Zombie", 1.2f, 30, 10, 1.5f, 1.5f, 0.1f));
            Host.RegisterPrefab("Prefabs/Zombie2", Enemy("Zombie2", 1.5f, 25, 8, 1.2f, 1.5f, 0.1f));
            Host.RegisterPrefab("Prefabs/Tank", Enemy("Tank", 0.8f, 120, 25, 2f, 1.8f, 0.5f));
            Host.RegisterPrefab("Prefabs/Mini", Enemy("Mini", 2.5f, 10, 5, 0.8f, 1.2f, 0.05f));
            Host.RegisterPrefab("Prefabs/Boss", Enemy("Boss", 1f, 300, 30, 2f, 2f, 2f, true));
            Host.RegisterPrefab("Prefabs/Container", Container());
            // The three bullet variants differ only in rotation: 0, 10 and -10.
            Host.RegisterPrefab("Prefabs/Bullet", Bullet("Bullet", 0f));
            Host.RegisterPrefab("Prefabs/BulletUp", Bullet("BulletUp", 10f));
            Host.RegisterPrefab("Prefabs/BulletDown", Bullet("BulletDown", -10f));
            Host.RegisterPrefab("Prefabs/Rocket", Rocket());
            Host.RegisterPrefab("Prefabs/Flash", Effect("Flash"));
            // The casing is just a sprite, with no script or collider.
            GameObject casing = Build.Prefab("Casing");
            Art(casing, "Sprite");
            Host.RegisterPrefab("Prefabs/Casing", casing);
            // Street's end trigger sits 30 units ahead of the location's origin, and Park's sits
            // at 45.
            Host.RegisterPrefab("Prefabs/Locations/Street", Location("Street", 30f));
            Host.RegisterPrefab("Prefabs/Locations/Park", Location("Park", 45f));
            Coin = CoinPrefab();
            HealEffect = Effect("HealEffect");
            SpeedEffect = Effect("SpeedEffect");
            DamageEffect = Effect("DamageEffect");
            DefenceEffect = Effect("DefenceEffect");
        }

        /// <summary>
        /// A hero: the root turns to face (RotationBodyGO), carries the body collider and the
        /// animator; the melee trigger reaches ahead on its own child; gun, weapon visuals and hands.
        /// </summary>
        static GameObject Hero(string name, string funName, int hp, float speed, bool woman)
        {
            GameObject root = Build.Prefab(name);
            root.AddComponent<Rigidbody2D>();
            // A solid 1 by 2 body collider sits on the root beside the Rigidbody2D.
            Build.Collider(root, 1f, 2f, false);
            PlayerCharacter hero = root.AddComponent<PlayerCharacter>();
            hero.isWoman = woman;
            hero.TotalHP = hp;
            hero.Speed = speed;
            hero.Name = name;
            hero.FunName = funName;
            hero.MaxRang = 20f;
            // The root itself is the turning object, so turning the hero turns every child, the
            // melee collider and gun included.
            hero.RotationBodyGO = root;
            // The animator is on the root, and its only clip is the one-second death animation.
            hero.PlayerAnimator = Animated(root, "hero_dead_animation", 1f);

            hero.MeeleAttackCollider = Build.Child<PlayerMeeleCollider>(root, "MeeleCollider");
            // The trigger is centred 1.2 ahead and is 1.6 wide, so it spans x from 0.4 to 2.0 in
            // the hero's local space.
            hero.MeeleAttackCollider.transform.localPosition = new Vector3(1.2f, 0f, 0f);
            Build.Collider(hero.MeeleAttackCollider.gameObject, 1.6f, 2f, true);

            hero.PlayerRangeGun = Build.Child<PlayerGun>(root, "Gun");
            hero.PlayerRangeGun.transform.localPosition = new Vector3(0.5f, 0.3f, 0f);
            // The bat is shown from the start while the gun visual is hidden, so a fresh hero
            // appears holding the melee weapon.
            hero.meeleWeaponVisual = Build.Obj("MeeleWeapon", root);
            Art(hero.meeleWeaponVisual, "Bat");
            hero.rangeWeaponVisual = Build.Obj("RangeWeapon", root, false);
            hero.rangeWeaponVisual.transform.localPosition = new Vector3(0.5f, 0.2f, 0f);
            // Both gun pictures sit under rangeWeaponVisual and hide with it, while the hand
            // pictures sit on the root.
            hero.RangeWeaponSpriteOneHand = Art(hero.rangeWeaponVisual, "GunOneHand");
            hero.RangeWeaponSpriteTwoHans = Art(hero.rangeWeaponVisual, "GunTwoHands");
            hero.OneHandLeft = Art(root, "OneHandLeft");
            hero.OneHandRight = Art(root, "OneHandRight");
            hero.OneHandLeft2 = Art(root, "OneHandLeft2");
            hero.TwoHandsLeft = Art(root, "TwoHandsLeft");
            hero.TwoHandsRight = Art(root, "TwoHandsRight");
            return root;
        }

        /// <summary>A zombie: its body turns, its parts sit at nonzero depth for EnemyLayerSolver.</summary>
        static GameObject Enemy(string name, float speed, int hp, int damage, float interval, float reach, float fee, bool boss = false)
        {
            GameObject root = Build.Prefab(name);
            root.AddComponent<Rigidbody2D>();
            // A boss gets a 2 by 3 body collider, and other enemies get 1 by 2.
            Build.Collider(root, boss ? 2f : 1f, boss ? 3f : 2f, false);
            Enemy enemy = root.AddComponent<Enemy>();
            enemy.Speed = speed;
            enemy.HP = hp;
            enemy.AttackDamage = damage;
            enemy.AttackInterval = interval;
            enemy.DistanceToAttack = reach;
            enemy.PlayerFee = fee;
            enemy.IsBoss = boss;
            // The art goes under Body, not the root, so rotating Body carries the torso and head
            // with it.
            enemy.BodyRotationGO = Build.Obj("Body", root);
            enemy.EnemyAnimator = Animated(root, "zomby_hit_animation", 0.5f);
            // The torso sits at local z 0.1 and the head at 0.2; these are the objects
            // EnemyLayerSolver receives.
            root.AddComponent<EnemyLayerSolver>().RenderObjects = new[]
            {
                Art(enemy.BodyRotationGO, "Torso", 0.1f),
                Art(enemy.BodyRotationGO, "Head", 0.2f),
            };
            return root;
        }

        /// <summary>The loot quest's crate; broken, it leaves exactly one "vodka".</summary>
        static GameObject Container()
        {
            // The loot is a prefab held only by the crate's Loot field: a trigger carrying a
            // QuestCollectionItem.
            GameObject vodka = Build.Prefab("vodka");
            vodka.AddComponent<Rigidbody2D>();
            Build.Collider(vodka, 0.6f, 0.6f, true);
            vodka.AddComponent<QuestCollectionItem>();
            Art(vodka, "Sprite");

            GameObject root = Build.Prefab("Container");
            Build.Collider(root, 1.2f, 1.2f, false);
            Art(root, "Sprite");
            QuestCollectionContainer container = root.AddComponent<QuestCollectionContainer>();
            container.Loot = vodka;
            // LootLoveramount gets 1 and LootUpperAmount gets 2; how an amount is drawn from them
            // is up to QuestCollectionContainer.
            container.LootLoveramount = 1;
            container.LootUpperAmount = 2;
            container.HP = 20;
            return root;
        }

        static GameObject Bullet(string name, float rotation)
        {
            GameObject root = Build.Prefab(name);
            root.AddComponent<Rigidbody2D>();
            Build.Collider(root, 1f, 0.3f, true);
            Bullet bullet = root.AddComponent<Bullet>();
            bullet.rotation = rotation;
            // Every bullet variant deals 10, while the rocket below deals 50.
            bullet.Damage = 10;
            Art(root, "Sprite");
            return root;
        }

        static GameObject Rocket()
        {
            GameObject root = Build.Prefab("Rocket");
            root.AddComponent<Rigidbody2D>();
            Build.Collider(root, 1f, 0.4f, true);
            Rocket rocket = root.AddComponent<Rocket>();
            rocket.Sprite = Art(root, "Sprite");
            rocket.Trace = Art(root, "Trace").gameObject;
            // The splash effect is built fresh for this rocket and is held only by its field.
            rocket.SplasEffect = Effect("Splash");
            rocket.Damage = 50;
            return root;
        }

        static GameObject CoinPrefab()
        {
            GameObject root = Build.Prefab("Coin");
            CoinItem coin = root.AddComponent<CoinItem>();
            // The one Rigidbody2D added here is also kept in coinRigidbody.
            coin.coinRigidbody = root.AddComponent<Rigidbody2D>();
            // The coin's movement values are a detection delta of 0.2, a start distance of 4 and a
            // speed of 6.
            coin.playerDetectionDelta = 0.2f;
            coin.distanceOnMovementStart = 4f;
            coin.movementSpeed = 6f;
            Build.Collider(root, 0.5f, 0.5f, true);
            root.AddComponent<RotatePermanently>().speed_y = 5f;
            Art(root, "Sprite");
            return root;
        }

        /// <summary>A location: the street or park art, with the map's end ahead of the hero's start.</summary>
        static GameObject Location(string name, float end)
        {
            GameObject root = Build.Prefab(name);
            Art(root, "Background");
            GameObject endOfMap = Build.Obj("endOfMap", root);
            endOfMap.transform.localPosition = new Vector3(end, 0f, 0f);
            // The end marker is a tall 2 by 20 trigger at x = end along the location's local axis.
            Build.Collider(endOfMap, 2f, 20f, true);
            return root;
        }

        /// <summary>A plain visual effect: one sprite.</summary>
        static GameObject Effect(string name)
        {
            GameObject root = Build.Prefab(name);
            // The effect's single sprite takes the effect's name.
            root.AddComponent<SpriteRenderer>().sprite = Build.Sprite(name);
            return root;
        }

        static SpriteRenderer Art(GameObject parent, string name, float z = 0f)
        {
            SpriteRenderer art = Build.Child<SpriteRenderer>(parent, name);
            art.sprite = Build.Sprite(name);
            // Only z varies; x and y are 0, so each Art child sits on its parent's origin at the
            // given depth.
            art.transform.localPosition = new Vector3(0f, 0f, z);
            return art;
        }

        /// <summary>An animator whose controller holds the clip the scripts look up by name.</summary>
        static Animator Animated(GameObject go, string clip, float length)
        {
            Animator animator = go.AddComponent<Animator>();
            // The controller holds exactly one clip, with the given name and length, which is how
            // the scripts find it.
            animator.runtimeAnimatorController = new RuntimeAnimatorController
            {
                animationClips = new[] { new AnimationClip { name = clip, length = length } },
            };
            return animator;
        }
    }
}
