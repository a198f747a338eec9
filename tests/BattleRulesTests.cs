/*
 * Plays battles through the BattleTest helpers and checks the rules by what screen labels, the
 * hero and the enemies show. Most tests edit a mission asset loaded from Resources, start the
 * battle, then advance time with Do commands or single Host.Frame calls and read labels by name.
 * Quest tests cover the time, distance, kill, loot and boss quests, some with a final boss added
 * by WithFinalBoss. The rest check QuestMachine alone, the boost slots, and how rank, boosts and
 * stored difficulty set damage and health.
 */
using System;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The rules the battle rests on: quests, boost slots, damage arithmetic, difficulty, the zombie's moves.</summary>
    public class BattleRulesTests : BattleTest
    {
        /// <summary>The mission asset as Resources holds it; a test edits it before the battle reads it, as the builder does.</summary>
        static MissionSettings Mission(int number)
        {
            // Some tests call this twice for one mission and expect both edits to hold, so each
            // call must give back the same asset.
            return Resources.Load<MissionSettings>("Missions/" + number);
        }

        static void WithFinalBoss(MissionSettings mission)
        {
            mission.SpawnBossAfterQuest = true;
            mission.BossObject = Resources.Load<GameObject>("Prefabs/Boss");
            // The boss appears 6 units along x from the hero; the time-quest test checks this to
            // one decimal.
            mission.BossSpawnPositionDeltaX = 6f;
        }

        /// <summary>Kills an enemy once it can be hurt, as a heavy blow would.</summary>
        static void Kill(Enemy enemy)
        {
            // Waits at most 180 frames for the enemy's protection to lapse; if it lasts longer,
            // the blow is struck anyway, and one more frame runs before the caller checks.
            for (int i = 0; i < 180 && enemy.EnemyCantBeDamaged; i++)
                Host.Frame();
            enemy.GetDamage(1000);
            Host.Frame();
        }

        static Enemy Boss()
        {
            GameObject boss = Host.Find("Boss(Clone)");
            return boss == null ? null : boss.GetComponent<Enemy>();
        }

        /// <summary>The hero steps up to the map's end ("endOfMap" at x = 30 on the street) from the start.</summary>
        static void ReachTheEnd()
        {
            Hero.transform.position = Vector3.zero;
            Do("wait 0.1");
            Hero.transform.position = new Vector3(29f, 0f, 0f);
            Do("wait 0.1");
        }

        /// <summary>With the quest done, the hand shows and reaching the map's end wins.</summary>
        static void WinAtTheEnd()
        {
            Assert.True(Active("Hand"));
            ReachTheEnd();
            Assert.Equal("победа!", Screen("Result"));
            NoErrors();
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TimeQuestCountsDownThenArmsTheWinOrCallsTheBoss(bool finalBoss)
        {
            Mission(1).TimeToSurvive = 3;
            if (finalBoss)
                WithFinalBoss(Mission(1));
            Battle(1);
            // With 3 seconds to survive, the counter reads 2 after 1.1 s. Reaching the end then
            // opens no result window, and 2 s more (about 3.3 s in all) bring the counter to 0.
            Do("wait 1.1");
            Assert.Equal("2", Screen("QuestInfo"));
            ReachTheEnd();
            Assert.False(Active("ResultWindow"));
            Do("wait 2");
            Assert.Equal("0", Screen("QuestInfo"));
            Assert.Equal(finalBoss, Boss() != null);
            Assert.Equal(!finalBoss, Active("Hand"));
            if (finalBoss)
            {
                Assert.Equal(Hero.transform.position.x + 6f, Boss().transform.position.x, 1);
                Kill(Boss());
            }
            WinAtTheEnd();
        }

        [Fact]
        public void MovementQuestCountsTheFarthestReachAndWinsOnArrival()
        {
            Mission(2).DistanceToTravel = 5f;
            Battle(2);
            // A second of walking right reads 1; half a second back leaves it at 1, so the
            // farthest point counts, not the net distance.
            Do("stick 1 0", "wait 1");
            Assert.Equal("1", Screen("QuestInfo"));
            Do("stick -1 0", "wait 0.5");
            Assert.Equal("1", Screen("QuestInfo"));
            Assert.False(Active("ResultWindow"));
            // The walk stops within 0.2 units past the 5-unit goal: arriving wins at once, with no
            // hand and no trip to the map's end.
            WalkUntilResult(3);
            Assert.InRange(Hero.transform.position.x, 5f, 5.2f);
            Assert.False(Active("Hand"));
            Assert.Equal("победа!", Screen("Result"));
            NoErrors();
        }

        [Fact]
        public void MovementQuestCallsTheFinalBossOnceAndWinsOnItsDeath()
        {
            Mission(2).DistanceToTravel = 1f;
            WithFinalBoss(Mission(2));
            Battle(2);
            // The 1-unit goal is met during the walk, and the hero then stands half a second more;
            // only one boss may appear in that time.
            Do("stick 1 0", "wait 0.5", "stick 0 0", "wait 0.5");
            Assert.Equal(1, Count("Boss(Clone)"));
            Assert.False(Active("ResultWindow"));
            Kill(Boss());
            Assert.Equal("победа!", Screen("Result"));
            NoErrors();
        }

        [Fact]
        public void EnemiesQuestCountsKillsThenTheMissionsFinalBoss()
        {
            Mission(3).ZombiesToKill = 2;
            Battle(3);
            Kill(Zombie(4f, 0f, false));
            Assert.Equal("1 / 2", Screen("QuestInfo"));
            Assert.Null(Boss());
            Kill(Zombie(4f, 0f, false));
            Assert.Equal("2 / 2", Screen("QuestInfo"));
            Assert.NotNull(Boss());
            Assert.False(Active("Hand"));
            Kill(Boss());
            // The boss's death brings no second boss.
            Assert.Equal(1, Count("Boss(Clone)"));
            WinAtTheEnd();
        }

        [Fact]
        public void LootQuestContainersDropTheirItemWhetherShotOrBeaten()
        {
            Mission(4).EnemiesKillsToSpawnContainer = 1;
            PlayerDataHandler.SetPlayerActiveGun(0, 15);
            Battle(4);
            Assert.Equal("ContainerQuest", Host.Find("QuestIcon").GetComponent<UISprite>().spriteName);
            Enemy zombie = Zombie(8f, 0f, false);
            Kill(zombie);
            GameObject box = Host.Find("Container(Clone)");
            // The crate appears 1.3 units above where the zombie died.
            Assert.Equal(zombie.transform.position.y + 1.3f, box.transform.position.y, 2);
            // The shotgun's pellets reach the crate in one step; it breaks once.
            box.transform.position = new Vector3(1.5f, 0f, 0f);
            Do("press AttackRange", "wait 0.2");
            Assert.False(box);
            Assert.Equal(1, Count("vodka"));
            // The pickup sound is printed within 2 s, and the counter then reads 1 of 2.
            Assert.Contains("[звук] TakeVodka", Printed("wait 2"));
            Assert.Equal("1 / 2", Screen("QuestInfo"));
            Assert.False(Active("Hand"));

            // The second crate is broken by a melee blow, and its item completes the quest, which
            // shows the hand.
            Kill(Zombie(8f, 0f, false));
            box = Host.Find("Container(Clone)");
            box.transform.position = new Vector3(1.5f, 0f, 0f);
            Do("wait 0.1", "press AttackMeele", "wait 0.5");
            Assert.False(box);
            Do("wait 2");
            Assert.Equal("2 / 2", Screen("QuestInfo"));
            Assert.True(Active("Hand"));
            NoErrors();
        }

        [Fact]
        public void RocketSplashPassesOverAZombieAppearingInItsFrame()
        {
            PlayerDataHandler.SetPlayerActiveGun(0, 16);
            // A zombie appears every frame, so one appears in the splash's frame.
            Mission(1).ZombieSpawnBottomInterval = Mission(1).ZombieSpawnTopInterval = 0f;
            Battle(1);
            Enemy near = Zombie(5f);
            Do("press AttackRange", "wait 1.2");
            // The zombie was hit by the splash and is now protected, and no rocket object is left.
            Assert.True(near.EnemyCantBeDamaged);
            Assert.Equal(0, Count("Rocket(Clone)"));
            NoErrors();
        }

        [Fact]
        public void BossQuestSpawnsTheBossAfterItsCountdown()
        {
            Mission(5).TimeBeforeSpawn = 2;
            Battle(5);
            // After 1.5 of the 2 seconds there is no boss and the counter already reads 0. One
            // more second brings the boss at x 6 and the kill-the-boss prompt.
            Do("wait 1.5");
            Assert.Null(Boss());
            Assert.Equal("0", Screen("QuestInfo"));
            Do("wait 1");
            Assert.Equal(6f, Boss().transform.position.x, 1);
            Assert.Equal("Убейте босса!", Screen("QuestInfo"));
            Assert.False(Active("Hand"));
            Kill(Boss());
            WinAtTheEnd();
        }

        [Fact]
        public void QuestMachineRunsOnlyTheSelectedQuestUntilItCompletes()
        {
            QuestMachine machine = ScriptableObject.CreateInstance<QuestMachine>();
            QuestBase first = ScriptableObject.CreateInstance<QuestBase>(), second = ScriptableObject.CreateInstance<QuestBase>();
            machine.Quests = new[] { first, second };
            machine.SelectQuestByNumber(1);
            // The second selection replaces the first, so only quest 2 starts.
            machine.SelectQuestByNumber(2);
            Assert.Same(second, machine.CurrentQuest);
            machine.StartQuest();
            Assert.True(second.Started);
            Assert.False(first.Started);
            int completions = 0;
            second.QuestCompleted += () => completions++;
            second.FinishQuest();
            Assert.Equal(1, completions);
            // Finishing fires QuestCompleted once and clears CurrentQuest; a later Update and
            // StartQuest start nothing, not even the first quest.
            Assert.Null(machine.CurrentQuest);
            machine.Update();
            machine.StartQuest();
            Assert.False(first.Started);
        }

        [Fact]
        public void BoostSlotsSpendOnlyWhatTheyHold()
        {
            Equip((BoostType.Defence, 0), (BoostType.Ammo100, 1));
            PlayerDataHandler.IncrementPlayerBoostCount((int)BoostType.Speed, 1);
            Battle(1);
            Do("tap MainUI OnClickBoost1", "tap MainUI OnClickBoost3");
            // The shown counts follow Equip (defence 0, Ammo100 1), and slot 3 is empty.
            Assert.Equal("defenceB 0, cart2B 1,  ", BoostButtons());
            Assert.True(Hero.canIncreaseDefence);
            Do("tap MainUI OnClickBoost2", "tap MainUI OnClickBoost2");
            // Two taps on the single Ammo100 boost add ammo once (160, against 60 at the next
            // battle's start), and the stored count falls to 0.
            Assert.Equal("160", Screen("Ammo"));
            Assert.Equal(0, PlayerDataHandler.GetPlayerBoostCount((int)BoostType.Ammo100));

            StartBattle(666);
            // Mission 666 fills all three slots with the speed boost; spending one lowers only
            // slot 1's count, and the stored speed count falls to 1.
            Assert.Equal("speedB 3, speedB 3, speedB 3", BoostButtons());
            Assert.Equal("60", Screen("Ammo"));
            Do("tap MainUI OnClickBoost1");
            Assert.Equal("speedB 2, speedB 3, speedB 3", BoostButtons());
            Assert.Equal(1, PlayerDataHandler.GetPlayerBoostCount((int)BoostType.Speed));
            NoErrors();
        }

        [Fact]
        public void RankModifiersAndBoostsSetDamageAndHealth()
        {
            PlayerPrefs.SetFloat("Hero_Rang", 10f);
            Equip((BoostType.Damage, 1), (BoostType.Defence, 1));
            Battle(1);
            // At rank 10 the hero starts with 132 HP and speed 3.6.
            Assert.Equal("132", Screen("HP"));
            Assert.Equal(3.6f, Hero.Speed, 3);
            Enemy zombie = Zombie(1.5f, 0f, false);
            Do("tap MainUI OnClickBoost2", "wait 2.3");
            // With defence on, 2.3 s beside the zombie cost 5 HP (132 to 127).
            Assert.Equal("127", Screen("HP"));
            Do("tap MainUI OnClickBoost1", "press AttackMeele", "wait 0.35");
            // With the damage boost, a melee blow leaves 18 HP, and a ranged shot then takes 12
            // more, down to 6.
            Assert.Equal(18, zombie.HP);
            zombie.transform.position = new Vector3(4f, 0f, 0f);
            Do("press AttackRange", "wait 0.2");
            Assert.Equal(6, zombie.HP);
            Kill(zombie);
            // The kill raises the stored rank by 0.1.
            Assert.Equal(10.1f, PlayerPrefs.GetFloat("Hero_Rang"), 3);
            Do("wait 15");
            // After 15 s both boosts have run out: the multiplier is back to 1 and defence can be
            // raised again.
            Assert.Equal(1, Hero.DamageIncreaser);
            Assert.True(Hero.canIncreaseDefence);
            NoErrors();
        }

        [Fact]
        public void HarderStoredDifficultyIsKeptWithThePlayersDamage()
        {
            Battle(2);
            StartBattle(1);
            // Mission 1 after mission 2 keeps the stored difficulty at 3, still with 132 HP.
            Assert.Equal(3, PlayerDataHandler.LastDifficulty);
            Assert.Equal("132", Screen("HP"));
            Enemy zombie = Zombie(4f);
            Do("press AttackRange", "wait 0.2");
            Assert.Equal(30 + 4 - (10 + 6), zombie.HP);
            // Waits up to 600 frames for the first hit on the hero, which costs 13 (132 − 13 =
            // 119).
            for (int i = 0; i < 600 && Screen("HP") == "132"; i++)
                Host.Frame();
            Assert.Equal((132 - (10 + 3)).ToString(), Screen("HP"));

            StartBattle(666);
            // Mission 666 keeps difficulty 3 but starts the hero at 102 HP.
            Assert.Equal(3, PlayerDataHandler.LastDifficulty);
            Assert.Equal("102", Screen("HP"));
            NoErrors();
        }
    }
}
