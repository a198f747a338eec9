/*
 * Plays the battle scene through typed commands and checks what the screen, the hero, the zombies
 * and the saved player data show afterwards. BattleTest puts helpers on top of GameTest. Battle
 * and Equip write player data before a mission loads. Zombie waits for the spawner and moves its
 * newest enemy into place. ShootDown and WalkUntilResult hold an input until a condition turns
 * true or a frame cap runs out. Time moves only through Host.Frame or the "wait" command, so every
 * assertion reads the state those frames leave. WalkUntilResult counts 60 frames to a second.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>What the battle tests share: starting a mission as the map leaves the player, the hero, and zombies put in place.</summary>
    public abstract class BattleTest : GameTest
    {
        /// <summary>
        /// Read from the controller on every access, so after a later StartBattle it returns the
        /// newly spawned player, not a cached one.
        /// </summary>
        protected static PlayerCharacter Hero { get { return BattleController.Instance.Player; } }

        /// <summary>Starts a mission with the starter pistol in slot 1 unless a test equipped its own.</summary>
        protected void Battle(int mission)
        {
            // Only a 0 in slot index 0 is replaced. The rocket test saves gun 16 there before
            // calling Battle, so its choice is kept.
            if (PlayerDataHandler.GetPlayerActiveGun(0) == 0)
                PlayerDataHandler.SetPlayerActiveGun(0, 13);
            StartBattle(mission);
        }

        /// <summary>Equips boosts in the slots with these saved counts, as the map's equip window leaves them.</summary>
        protected static void Equip(params (BoostType boost, int count)[] slots)
        {
            // Array entry i goes to boost slot i. Counts are added to whatever is already saved,
            // so on freshly cleared prefs the battle shows exactly the given counts, as B1's
            // "heal50B 2, speedB 1, defenceB 0" confirms.
            for (int i = 0; i < slots.Length; i++)
            {
                PlayerDataHandler.SetPlayerActiveBoost(i, (int)slots[i].boost);
                PlayerDataHandler.IncrementPlayerBoostCount((int)slots[i].boost, slots[i].count);
            }
            // The number of active slots is the array length; three entries fill all three boost
            // buttons that BoostButtons reads.
            PlayerDataHandler.PlayerActiveBoostsAmount = slots.Length;
        }

        /// <summary>Waits for the spawner's next zombie and stands it dx ahead of the hero; ready: past its spawn.</summary>
        protected static Enemy Zombie(float dx, float dy = 0f, bool ready = true)
        {
            // The count before waiting is the baseline, so a new spawn shows up as the list
            // growing.
            int seen = BattleController.Instance.ActiveEnemies.Count;
            // The cap of 900 frames is 15 seconds at the 60 frames a second used in
            // WalkUntilResult. If it passes with no spawn, the list's current last enemy is taken
            // instead.
            for (int i = 0; i < 900 && BattleController.Instance.ActiveEnemies.Count == seen; i++)
                Host.Frame();
            Enemy zombie = BattleController.Instance.ActiveEnemies.Last();
            zombie.transform.position = Hero.transform.position + new Vector3(dx, dy, 0f);
            // A zombie cannot be damaged right after spawning (B7 shows this flag clear by 2.2 s).
            // ready waits 2 s to get past that phase; otherwise 0.01 s only lets the moved
            // position take effect.
            Do(ready ? "wait 2" : "wait 0.01");
            return zombie;
        }

        /// <summary>Holds the trigger until the target dies (or a few seconds pass).</summary>
        protected static void ShootDown(Enemy target)
        {
            Do("hold AttackRange");
            // B4 shows that a held trigger keeps firing. The loop stops when the target's
            // EnemyCantBeDamaged turns true, which B7 shows happening on a kill, or after 300
            // frames (5 s).
            for (int i = 0; i < 300 && !target.EnemyCantBeDamaged; i++)
                Host.Frame();
            // The trigger is released so the next call starts with it up; B9 calls ShootDown three
            // times in a row.
            Do("release AttackRange");
        }

        /// <summary>Walks right until the result window opens or time runs out.</summary>
        protected static void WalkUntilResult(float seconds)
        {
            Do("stick 1 0");
            // For example, 15 seconds gives at most 900 frames. ResultWindow's own activeSelf is
            // checked every frame, so the walk stops on the frame the result opens.
            for (int i = 0; i < seconds * 60 && !Host.Find("ResultWindow").activeSelf; i++)
                Host.Frame();
            // The stick is released even when time runs out, so later assertions see a hero who is
            // no longer being steered.
            Do("stick 0 0");
        }

        protected static int Count(string name)
        {
            // Matches exact names among everything HierarchyOrder yields, so spawned objects are
            // counted by their "(Clone)" suffix.
            return Host.HierarchyOrder().Count(o => o.name == name);
        }

        /// <summary>The boost buttons as shown: "icon count" per slot.</summary>
        protected static string BoostButtons()
        {
            // Range(1, 3) reads Boost1 to Boost3. Each entry is the sprite name, a space and the
            // BoostAmount label, and the entries are joined by ", ".
            return string.Join(", ", Enumerable.Range(1, 3).Select(i =>
                Host.Find("Boost" + i).GetComponent<UISprite>().spriteName + " " + Screen("BoostAmount" + i)));
        }
    }

    /// <summary>One test per battle job (JOBS.md B1 to B13), through the battle scene as example/ builds it.</summary>
    public class BattleTests : BattleTest
    {
        [Fact]
        public void B1_MissionStartBuildsHeroLocationQuestBoostsAndWeapons()
        {
            PlayerDataHandler.SetPlayerActiveGun(0, 13);
            PlayerDataHandler.SetPlayerActiveGun(2, 15);
            Equip((BoostType.Heal50, 2), (BoostType.Speed, 1), (BoostType.Defence, 0));
            StartBattle(0);
            Assert.Equal("Сложность:\n1", Screen("Difficulty"));
            StartBattle(1);

            Assert.Equal("112", Screen("HP"));
            Assert.NotNull(Host.Find("Hero(Clone)"));
            Assert.NotNull(Host.Find("Street(Clone)"));
            Assert.Equal("ClockQuest", Host.Find("QuestIcon").GetComponent<UISprite>().spriteName);
            // This label starts at 30 here; B12 shows it counting down to 28 after 2.5 s.
            Assert.Equal("30", Screen("QuestInfo"));
            Assert.Equal("heal50B 2, speedB 1, defenceB 0", BoostButtons());
            Assert.Equal("40", Screen("Ammo"));
            Assert.Equal("15", Host.Find("WeaponIcon").GetComponent<UI2DSprite>().sprite2D.name);
            Assert.Equal(2, PlayerDataHandler.LastDifficulty);
            // The Starter object is visible at 0.15 s and gone by 1.15 s.
            Do("wait 0.15");
            Assert.True(Active("Starter"));
            Do("wait 1");
            Assert.False(Active("Starter"));
            // Two seconds of walking right carry the camera past x = 3, so the camera follows the
            // hero.
            Do("stick 1 0", "wait 2");
            Assert.True(Host.Find("Camera").transform.position.x > 3f);
            StartBattle(0);
            Assert.Equal("Сложность:\n2", Screen("Difficulty"));
            NoErrors();
        }

        [Fact]
        public void B2_JoystickMovesAndTurnsTheHero()
        {
            Battle(0);
            Do("stick 1 0", "wait 1");
            // One second with the stick fully right moves the hero 3.0 to 3.12 units, and its
            // rotation.y stays 0. Pushing left makes it nonzero.
            Assert.InRange(Hero.transform.position.x, 3.0f, 3.12f);
            Assert.Equal(0f, Hero.transform.rotation.y);
            Assert.Equal("Walk", Hero.PlayerAnimator.LastTrigger);
            // The joystick grows to 1.2 while it is held and returns to 1 on release.
            Assert.Equal(1.2f, Host.Find("Joystick").transform.localScale.x, 3);
            Do("stick -1 0", "wait 0.5");
            Assert.NotEqual(0f, Hero.transform.rotation.y);
            Do("stick 0 0");
            Assert.Equal("Idle", Hero.PlayerAnimator.LastTrigger);
            Assert.Equal(1f, Host.Find("Joystick").transform.localScale.x, 3);
            // No frame passes between "stick 0 0" and this check, so releasing the stick zeroes
            // the velocity at once.
            Assert.Equal(Vector2.zero, Hero.PlayerRigidbody.velocity);
            NoErrors();
        }

        [Fact]
        public void B3_MeleeComboHitsWhatIsInReach()
        {
            Battle(0);
            Enemy zombie = Zombie(1.5f, 0f, false);
            BattleController.Instance.SpawnContainer(Resources.Load<GameObject>("Prefabs/Container"), Hero.transform.position + Vector3.right);
            Container box = Host.Find("Container(Clone)").GetComponent<Container>();
            // The zombie's blows would stall the hero's presses (B7 shows them land).
            Hero.invunerable = true;
            // Waiting 2 s lets the unready zombie get past its spawn phase before the first press.
            Do("wait 2", "press AttackMeele");
            Assert.Equal("MeeleAttack", Hero.PlayerAnimator.LastTrigger);
            // After the three-press combo the zombie is at 15 and the crate at 5.
            Do("wait 0.2", "press AttackMeele", "wait 0.3", "press AttackMeele", "wait 1");
            Assert.Equal(15, zombie.HP);
            Assert.Equal(5, box.HP);
            // A fourth press right after the combo leaves the zombie at 15. One made after a
            // further second takes 5 more, down to 10.
            Do("press AttackMeele", "wait 0.5");
            Assert.Equal(15, zombie.HP);
            Do("wait 1", "press AttackMeele", "wait 0.5");
            Assert.Equal(10, zombie.HP);
            // Unity's bool conversion treats a destroyed component as false, so this checks that
            // the last hit destroyed the crate.
            Assert.False(box);
            NoErrors();
        }

        [Fact]
        public void B4_ShootingSpendsAmmoAndBulletsDamage()
        {
            Battle(0);
            Enemy zombie = Zombie(3f);
            // A single shot takes the ammo from 150 to 149 and leaves exactly one muzzle flash and
            // one casing.
            Do("press AttackRange", "wait 0.05");
            Assert.Equal("149", Screen("Ammo"));
            Assert.Equal(1, Count("Flash(Clone)"));
            Assert.Equal(1, Count("Casing(Clone)"));
            // Within 0.25 s the bullet crosses the 3 units, takes the zombie to 20 and is gone; a
            // second, point-blank shot takes it to 10.
            Do("wait 0.2");
            Assert.Equal(20, zombie.HP);
            Assert.Equal(0, Count("Bullet(Clone)"));
            zombie.transform.position = Hero.transform.position + new Vector3(0.3f, 0f, 0f);
            Do("press AttackRange", "wait 0.05");
            Assert.Equal(10, zombie.HP);
            // After 148, half a second of holding spends 3 to 5 more rounds, giving 143 to 145.
            Do("hold AttackRange", "wait 0.5", "release AttackRange");
            Assert.InRange(int.Parse(Screen("Ammo")), 143, 145);
            Hero.PlayerRangeGun.CurrentWeapon.Ammo = 0;
            // With the current weapon's Ammo set to 0, holding after a 3 s wait creates no bullet
            // object.
            Do("wait 3", "hold AttackRange", "wait 0.5", "release AttackRange");
            Assert.Equal(0, Count("Bullet(Clone)"));
            NoErrors();
        }

        [Fact]
        public void B4_RocketDamagesEveryActiveEnemy()
        {
            PlayerDataHandler.SetPlayerActiveGun(0, 16);
            Battle(1);
            // One zombie is placed 8 units behind and 3 up without waiting for its spawn phase,
            // and another is ready 5 units ahead.
            Enemy far = Zombie(-8f, 3f, false);
            Enemy near = Zombie(5f);
            // A crate beside the zombie: the rocket touches both, and splashes once.
            BattleController.Instance.SpawnContainer(Resources.Load<GameObject>("Prefabs/Container"), near.transform.position);
            Do("press AttackRange", "wait 0.3");
            Assert.Equal(1, Count("Splash(Clone)"));
            Do("wait 0.9");
            Assert.Equal("7", Screen("Ammo"));
            // The far zombie, nowhere near the crate or the near one, is also killed by the single
            // rocket. After 1.2 s the ammo reads 7 and the splash is gone.
            Assert.True(near.EnemyCantBeDamaged && far.EnemyCantBeDamaged);
            Assert.Equal(0, Count("Splash(Clone)"));
            NoErrors();
        }

        [Fact]
        public void B5_ChangeWeaponCyclesTheGuns()
        {
            Battle(0);
            // Each tap of the change button alternates between a 150-round gun and a 60-round gun
            // whose icon is "13"; two taps return to 150.
            Assert.Equal("150", Screen("Ammo"));
            Do("tap MainUI OnClickChangeWeaponButton");
            Assert.Equal("60", Screen("Ammo"));
            Assert.Equal("13", Host.Find("WeaponIcon").GetComponent<UI2DSprite>().sprite2D.name);
            Do("tap MainUI OnClickChangeWeaponButton");
            Assert.Equal("150", Screen("Ammo"));
            // The press lands on the 60-round gun, so only the one-second hold on the 150-round
            // gun counts: 6 to 8 rounds, giving 142 to 144.
            Do("tap MainUI OnClickChangeWeaponButton", "press AttackRange", "tap MainUI OnClickChangeWeaponButton",
                "hold AttackRange", "wait 1", "release AttackRange");
            Assert.InRange(int.Parse(Screen("Ammo")), 142, 144);
            NoErrors();
        }

        [Fact]
        public void B6_BoostsSpendChargesAndInventory()
        {
            Equip((BoostType.Heal50, 2), (BoostType.Speed, 1), (BoostType.Ammo50, 0));
            Battle(0);
            // After 80 damage, the first heal shows 73. The second heal from 73 shows 102, not
            // 123.
            Hero.GetDamage(80);
            Do("tap MainUI OnClickBoost1");
            Assert.Equal("73", Screen("HP"));
            Assert.Equal("heal50B 1, speedB 1, cart1B 0", BoostButtons());
            Assert.Equal(1, PlayerDataHandler.GetPlayerBoostCount((int)BoostType.Heal50));
            Assert.Equal(1, Count("HealEffect(Clone)"));
            Do("tap MainUI OnClickBoost1");
            // Each tap also lowers the saved inventory count, as the Heal50 count of 1 after the
            // first tap showed.
            Assert.Equal("102", Screen("HP"));
            float speed = Hero.Speed;
            Do("tap MainUI OnClickBoost2");
            // The speed boost multiplies Hero.Speed by 1.5, and after 15 s it is back to the
            // stored value.
            Assert.Equal(speed * 1.5f, Hero.Speed, 3);
            Do("tap MainUI OnClickBoost3");
            Assert.Equal("150", Screen("Ammo"));
            Assert.Equal("heal50B 0, speedB 0, cart1B 0", BoostButtons());
            Do("wait 15");
            Assert.Equal(speed, Hero.Speed, 3);
            NoErrors();
        }

        [Fact]
        public void B7_ZombiesSpawnFollowAttackFlinchAndDie()
        {
            Battle(0);
            Enemy zombie = Zombie(5f, 1f, false);
            Assert.Equal("Zombie(Clone)", zombie.name);
            // A freshly spawned zombie cannot be damaged. By 2.2 s it can, and it has moved left
            // and down from (5, 1).
            Assert.True(zombie.EnemyCantBeDamaged);
            Do("wait 2.2");
            Assert.False(zombie.EnemyCantBeDamaged);
            Assert.True(zombie.transform.position.x < 5f);
            Assert.True(zombie.transform.position.y < 1f);
            // While the zombie is above the hero it draws on the BehindPlayer layer. Moving it 2
            // units down switches it to InFrontOfPlayer within 0.25 s.
            Assert.Equal("BehindPlayer", zombie.GetComponent<EnemyLayerSolver>().RenderObjects[0].sortingLayerName);
            Do("wait 4");
            // After 4 more seconds its attack has landed: the HP label reads 92 and its last
            // trigger is Attack.
            Assert.Equal("92", Screen("HP"));
            Assert.Equal("Attack", zombie.EnemyAnimator.LastTrigger);
            Do("press AttackMeele", "wait 0.35");
            Assert.Equal("Hit", zombie.EnemyAnimator.LastTrigger);
            Assert.Equal(25, zombie.HP);
            zombie.transform.position += Vector3.down * 2f;
            Do("wait 0.25");
            Assert.Equal("InFrontOfPlayer", zombie.GetComponent<EnemyLayerSolver>().RenderObjects[0].sortingLayerName);
            zombie.transform.position = new Vector3(4f, 0f, 0f);
            ShootDown(zombie);
            // A kill updates the XP label, the quest counter and the coin count together, and
            // removes the zombie from ActiveEnemies at once.
            Assert.Equal("1.10", Screen("XP"));
            Assert.Equal("1 / 3", Screen("QuestInfo"));
            Assert.Equal(1, Count("Coin(Clone)"));
            Assert.DoesNotContain(zombie, BattleController.Instance.ActiveEnemies);
            Do("wait 2.8");
            // The zombie's object is destroyed only 2.8 s after the kill.
            Assert.False(zombie);
            NoErrors();
        }

        [Fact]
        public void B7_TanksAndMinisComeOnTheirIntervals()
        {
            Battle(5);
            // In mission 5 one Mini is present by 8.1 s, a Tank arrives by 20.1 s, and a second
            // Mini by 23.1 s.
            Do("wait 8.1");
            Assert.Equal(1, Count("Mini(Clone)"));
            Assert.Equal(0, Count("Tank(Clone)"));
            Do("wait 12");
            Assert.Equal(1, Count("Tank(Clone)"));
            Do("wait 3");
            Assert.Equal(2, Count("Mini(Clone)"));
            NoErrors();
        }

        [Fact]
        public void B8_CoinHomesInOnceTheHeroIsNear()
        {
            Battle(0);
            Enemy zombie = Zombie(6f);
            ShootDown(zombie);
            GameObject coin = Host.Find("Coin(Clone)");
            Vector3 dropped = coin.transform.position;
            Do("wait 1");
            // Six units away the coin does not move for a whole second.
            Assert.Equal(dropped, coin.transform.position);
            Do("stick 1 0", "wait 1", "stick 0 0", "wait 1");
            Assert.False(coin);
            // Walking right for a second gets the hero close enough for the coin to be collected,
            // and the loot counter counts it. Quitting then turns that one coin into 10 saved
            // gold.
            Assert.Equal(1, BattleController.Instance.LootManager.Coins);
            Do("tap MainUI OnClickQuitMission", "wait 1.3");
            Assert.Equal(10, PlayerDataHandler.GetPlayerCurrentGold);
            NoErrors();
        }

        [Fact]
        public void B9_KillsCountThenTheHandLeadsToTheMapsEnd()
        {
            Battle(0);
            for (int i = 1; i <= 3; i++)
            {
                // The Hand pointer stays hidden until the third kill completes the 3-kill quest.
                Assert.False(Active("Hand"));
                ShootDown(Zombie(4f));
                Assert.Equal(i + " / 3", Screen("QuestInfo"));
            }
            Assert.True(Active("Hand"));
            Assert.False(Active("ResultWindow"));
            WalkUntilResult(15);
            // The end of mission 0 lies between x = 27 and 30. The three kills appear in the
            // result, the KilledZombie pref and the zombies leaderboard.
            Assert.InRange(Hero.transform.position.x, 27f, 30f);
            Assert.Equal("победа!", Screen("Result"));
            Assert.Equal("3", Screen("ZombiesResult"));
            Assert.Equal(3, PlayerPrefs.GetInt("KilledZombie"));
            Assert.Equal(3, PlayGamesScript.BestScore("LEADERBOARD_ZOMBIES_ID"));
            NoErrors();
        }

        [Fact]
        public void B10_WinPaysOpensTheNextMissionAndShowsTheResult()
        {
            // Preset earnings are added to: 120 plus this win's 500 gives 620, both in CoinsEarned
            // and on the coins leaderboard.
            PlayerPrefs.SetInt("CoinsEarned", 120);
            Battle(2);
            Assert.Equal("40", Screen("QuestInfo"));
            WalkUntilResult(20);
            Assert.Equal("победа!", Screen("Result"));
            Assert.Equal("500", Screen("CoinsResult"));
            Assert.Equal("0", Screen("ZombiesResult"));
            Assert.Equal("1", Screen("HardResult"));
            Assert.Equal(500, PlayerDataHandler.GetPlayerCurrentGold);
            Assert.Equal(1, PlayerDataHandler.GetPlayerCurrentHard);
            Assert.Equal("Completed", PlayerPrefs.GetString("2_mission"));
            Assert.Equal("Opened", PlayerPrefs.GetString("3_mission"));
            // Saved gold is exactly 500 because the prefs were cleared before this battle.
            Assert.Equal(620, PlayerPrefs.GetInt("CoinsEarned"));
            Assert.Equal(620, PlayGamesScript.BestScore("LEADERBOARD_COINS_ID"));
            Assert.False(Active("Joystick"));
            Assert.False(Active("HeroInfo"));

            Battle(1);
            // Walking left and back takes 32 seconds of the battle, longer than the 30 that
            // mission 1's clock label starts at, before the walk to the end.
            Do("stick -1 0", "wait 12", "stick 1 0", "wait 20");
            WalkUntilResult(20);
            Assert.Equal("Completed", PlayerPrefs.GetString("1_mission"));
            // Winning mission 0 again leaves mission 1's saved state Completed.
            Battle(0);
            for (int i = 0; i < 3; i++)
                ShootDown(Zombie(4f));
            WalkUntilResult(15);
            Assert.Equal("победа!", Screen("Result"));
            Assert.Equal("Completed", PlayerPrefs.GetString("1_mission"));
            NoErrors();
        }

        [Fact]
        public void B11_DeathLosesALifeAndShowsDefeat()
        {
            Battle(0);
            Zombie(1.5f, 0f, false);
            Zombie(-1.5f, 0f, false);
            // Two zombies at 1.5 units on each side attack without waiting for their spawn phase.
            // The loop gives them up to 3600 frames (60 s) to bring the HP label to 0.
            for (int i = 0; i < 3600 && Screen("HP") != "0"; i++)
                Host.Frame();
            Assert.Equal("Death", Hero.PlayerAnimator.LastTrigger);
            // The result window is still hidden 1.1 s after death and shows by 1.25 s.
            Do("wait 1.1");
            Assert.False(Active("ResultWindow"));
            Do("wait 0.15");
            Assert.Equal("поражение", Screen("Result"));
            Assert.Equal("0", Screen("HardResult"));
            // Lives drop from the 5 a fresh battle starts with (MapRulesTests shows 5) to 4.
            Assert.Equal(4, PlayerDataHandler.GetCurrentHealthAmount());
            Assert.Equal(0, PlayerDataHandler.GetPlayerCurrentHard);
            NoErrors();
        }

        [Fact]
        public void B12_PauseStopsTimeAndMusicAndQuitKillsTheHero()
        {
            Battle(1);
            Do("wait 2.5");
            // The clock label starts at 30 and reads 28 after 2.5 s.
            Assert.Equal("28", Screen("QuestInfo"));
            Do("tap MainUI OnClickPause", "stick 1 0", "wait 3");
            Assert.Equal(0f, Time.timeScale);
            Assert.True(Active("PauseWindow"));
            Assert.False(Active("QuestInfo"));
            Assert.True(Host.Find("LevelAudio").GetComponent<AudioSource>().mute);
            // Although the stick is pushed for 3 s while paused, timeScale 0 leaves the hero at x
            // = 0. The quest label is hidden and the music muted.
            Assert.Equal(0f, Hero.transform.position.x);
            Do("tap MainUI OnClickPause", "stick 0 0");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Active("PauseWindow"));
            Assert.False(Host.Find("LevelAudio").GetComponent<AudioSource>().mute);
            // The label still reads 28 after resuming, so the paused time did not run the clock.
            Assert.Equal("28", Screen("QuestInfo"));
            Do("tap MainUI OnClickPause", "tap MainUI OnClickQuitMission", "wait 1.3");
            Assert.Equal("0", Screen("HP"));
            Assert.Equal("поражение", Screen("Result"));
            NoErrors();
        }

        [Fact]
        public void B13_ContinueReturnsToTheMapAndTheAdRewards()
        {
            StartMap();
            // Gold and hard are read after the map start, so the check is relative to whatever
            // starter data the map saved.
            int gold = PlayerDataHandler.GetPlayerCurrentGold, hard = PlayerDataHandler.GetPlayerCurrentHard;
            StartBattle(1);
            Do("tap MainUI OnClickQuitMission", "wait 1.3", "tap ResultWindow OnClickContinue");
            Assert.Equal("MapScene", Host.SceneName);
            // Continuing from a lost mission back to the map adds 300 gold and 3 hard.
            Assert.Equal(gold + 300, PlayerDataHandler.GetPlayerCurrentGold);
            Assert.Equal(hard + 3, PlayerDataHandler.GetPlayerCurrentHard);
            NoErrors();
        }
    }
}
