using System;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using static Tests.MapTests;

namespace Tests
{
    /// <summary>
    /// The rules the map's jobs rest on: mission availability (P1), unlock spending, the builder's
    /// free runs and its buy window, and the store that grants hard currency only when paid.
    /// </summary>
    public class MapRulesTests : GameTest
    {
        /// <summary>Missions 0–5 and a mission "joint" at index 6 that needs both 0 and 1.</summary>
        [Theory]
        [InlineData(7, "", false)]
        [InlineData(3, "3", true)]
        [InlineData(0, "", true)]
        [InlineData(6, "0,1", true)]
        [InlineData(6, "0", false)]
        public void P1_MissionIsAvailablePastItsPrerequisitesOnly(int mission, string completed, bool available)
        {
            MissionSettings joint = ScriptableObject.CreateInstance<MissionSettings>();
            joint.name = "joint";
            joint.PreviousMissionsRequiredToStart = new[] { 0, 1 };
            MissionChooser chooser = ScriptableObject.CreateInstance<MissionChooser>();
            chooser.Missions = Enumerable.Range(0, 6).Select(n => Resources.Load<MissionSettings>("Missions/" + n)).Append(joint).ToArray();
            foreach (string done in completed.Split(',', StringSplitOptions.RemoveEmptyEntries))
                PlayerPrefs.SetString(done + "_mission", "Completed");

            Assert.Equal(available, chooser.CheckMissionAvaliable(mission));
        }

        [Fact]
        public void EachBuilderStartSpendsAFreeRunThenOnlyABoughtPeriodOpensIt()
        {
            for (int run = 1; run <= 2; run++)
            {
                StartMap();
                Do("tap MapUI OpenConstructorWindow");
                Assert.True(Active("Constructor(Clone)"));
                Do("tap Constructor(Clone) OnClickStart");
                Assert.Equal(2 - run, PlayerPrefs.GetInt("FreeConstructor"));
            }
            StartMap();
            Do("tap MapUI OpenConstructorWindow");
            Assert.True(Active("ConstructorBuy"));
            Assert.False(Active("Constructor(Clone)"));

            PlayerDataHandler.AddConstructorPurchase(7);
            Do("tap ConstructorBuy Close", "tap MapUI OpenConstructorWindow");
            Assert.True(Active("Constructor(Clone)"));
            Assert.False(Active("ConstructorBuy"));
        }

        [Fact]
        public void BuilderBuyWindowSellsToAPayerOnlyWithEnoughHard()
        {
            StartMap();
            PlayerPrefs.SetInt("FreeConstructor", 0);
            PlayerPrefs.SetInt("PlayerPayed", 1);
            PlayerPrefs.SetInt("PlayerHard", 59);
            Do("tap MapUI OpenConstructorWindow", "tap ConstructorBuy BuyWeek");
            Assert.Equal(59, PlayerDataHandler.GetPlayerCurrentHard);
            Assert.True(Active("ConstructorBuy"));

            PlayerPrefs.SetInt("PlayerHard", 60);
            Do("tap ConstructorBuy BuyWeek");
            Assert.Equal(0, PlayerDataHandler.GetPlayerCurrentHard);
            Assert.True(Active("Constructor(Clone)"));
            var end = new DateTime(long.Parse(PlayerPrefs.GetString("ConstructorPurchaseEnd")), DateTimeKind.Utc);
            Assert.InRange((end - DateTime.UtcNow).TotalDays, 6.99, 7);
        }

        [Fact]
        public void PaidStorePurchaseGrantsEachProductsHardCurrency()
        {
            StartMap();
            Do("tap MapUI OpenMonewWindow");
            UnityPurchasing.PaidForTests = true;
            int[] amounts = { 100, 200, 500, 1000, 2000 };
            for (int id = 1; id <= 5; id++)
            {
                int before = PlayerDataHandler.GetPlayerCurrentHard;
                Do("tap HardItem" + id + " OnClickBuyCurrency");
                Assert.Equal(before + amounts[id - 1], PlayerDataHandler.GetPlayerCurrentHard);
            }
            Assert.Equal(1, PlayerPrefs.GetInt("PlayerPayed"));
            Assert.Equal("3805", Screen("HardLabel"));
            NoErrors();
        }

        /// <summary>The start: a tap reaches only what is on the screen, and a slip prints one line.</summary>
        [Fact]
        public void TheStartRefusesHiddenOrPrivateTargetsAndSlips()
        {
            StartMap();
            PlayerPrefs.SetInt("FreeConstructor", 0);
            Do("tap MapUI OpenConstructorWindow");
            Assert.True(Active("ConstructorBuy"));
            Assert.StartsWith("Этого нет на экране", Commands.Run("tap Constructor(Clone) OnClickStart"));
            Do("wait 6");
            Assert.Equal("MapScene", Host.SceneName);
            Assert.Equal(0, PlayerPrefs.GetInt("FreeConstructor"));

            StartBattle(0);
            Assert.StartsWith("Этого нет на экране", Commands.Run("tap ResultWindow OnClickContinue"));
            Assert.StartsWith("Этого нет на экране", Commands.Run("tap BattleController OnMainQuestCompleted"));
            Assert.Equal("BattleScene", Host.SceneName);
            Assert.Equal(5, PlayerDataHandler.GetCurrentHealthAmount());
            foreach (string slip in new[] { "tap Nobody X", "tap MainUI", "stick 1", "wait x", "type MainUI hi" })
            {
                string said = Commands.Run(slip);
                Assert.NotEmpty(said);
                Assert.DoesNotContain("\n", said);
            }
            Do("wait 0.1");
            NoErrors();
        }
    }
}
