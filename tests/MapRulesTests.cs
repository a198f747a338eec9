/*
 * Checks the rules beneath the map's jobs. They are: which missions can start, given the saved
 * "n_mission" strings; the hard threshold in the builder's buy window; and how the command runner
 * treats taps on hidden objects, taps on methods that are not buttons, and malformed commands. The
 * theory builds its own MissionChooser from mission resources 0 to 5 plus one extra mission. The
 * two facts drive the scenes with commands and read back the prefs.
 */
using System;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules the map's jobs rest on: mission availability (P1), the builder's buy window, and the
    /// start that lets a finger reach only what is on the screen.
    /// </summary>
    public class MapRulesTests : GameTest
    {
        /// <summary>Missions 0–5 and a mission "joint" at index 6 that needs both 0 and 1.</summary>
        [Theory]
        [InlineData(7, "", false)]
        [InlineData(3, "3", true)]
        [InlineData(0, "", true)]
        [InlineData(1, "", false)]
        [InlineData(6, "0,1", true)]
        [InlineData(6, "0", false)]
        public void P1_MissionIsAvailablePastItsPrerequisitesOnly(int mission, string completed, bool available)
        {
            MissionSettings joint = ScriptableObject.CreateInstance<MissionSettings>();
            joint.name = "joint";
            // The extra mission sits at index 6 and needs both 0 and 1; the rows show that 0 alone
            // is not enough.
            joint.PreviousMissionsRequiredToStart = new[] { 0, 1 };
            MissionChooser chooser = ScriptableObject.CreateInstance<MissionChooser>();
            chooser.Missions = Enumerable.Range(0, 6).Select(n => Resources.Load<MissionSettings>("Missions/" + n)).Append(joint).ToArray();
            // An empty string yields no entries because of RemoveEmptyEntries, so those rows run
            // with no completed missions.
            foreach (string done in completed.Split(',', StringSplitOptions.RemoveEmptyEntries))
                PlayerPrefs.SetString(done + "_mission", "Completed");

            // Rows as traced: 0 is open with nothing done, 1 is not, 3 counts as available once
            // completed, and 7 lies past the seven entries and is refused.
            Assert.Equal(available, chooser.CheckMissionAvaliable(mission));
        }

        [Fact]
        public void BuilderBuyWindowSellsToAPayerOnlyWithEnoughHard()
        {
            StartMap();
            PlayerPrefs.SetInt("FreeConstructor", 0);
            PlayerPrefs.SetInt("PlayerPayed", 1);
            // With PlayerPayed set, 59 hard is refused and the window stays open. 60 is accepted
            // and spent down to 0, and the period's end lies about 7 days ahead.
            PlayerPrefs.SetInt("PlayerHard", 59);
            Do("tap MapUI OpenConstructorWindow", "tap ConstructorBuy BuyWeek");
            Assert.Equal(59, PlayerDataHandler.GetPlayerCurrentHard);
            Assert.True(Active("ConstructorBuy"));

            PlayerPrefs.SetInt("PlayerHard", 60);
            Do("tap ConstructorBuy BuyWeek");
            Assert.Equal(0, PlayerDataHandler.GetPlayerCurrentHard);
            Assert.True(Active("Constructor(Clone)"));
            Assert.InRange(PurchaseDaysLeft(), 6.99, 7);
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
            // The builder clone is not on the screen while its buy window is open, so the tap is
            // refused. Six seconds later no scene has loaded and FreeConstructor is still 0.
            Assert.StartsWith("Этого нет на экране", Commands.Run("tap Constructor(Clone) OnClickStart"));
            Do("wait 6");
            Assert.Equal("MapScene", Host.SceneName);
            Assert.Equal(0, PlayerPrefs.GetInt("FreeConstructor"));

            StartBattle(0);
            // A hidden result window and a controller method that is not a button both get the
            // refusal. The scene stays BattleScene and lives stay at 5.
            Assert.StartsWith("Этого нет на экране", Commands.Run("tap ResultWindow OnClickContinue"));
            Assert.StartsWith("Этого нет на экране", Commands.Run("tap BattleController OnMainQuestCompleted"));
            Assert.Equal("BattleScene", Host.SceneName);
            Assert.Equal(5, PlayerDataHandler.GetCurrentHealthAmount());
            // The five slips are an unknown object, a tap without a method, a one-axis stick, a
            // non-numeric wait and typing into a non-input. Each is answered with exactly one
            // non-empty line.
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
