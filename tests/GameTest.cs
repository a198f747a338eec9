using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts from a fresh engine and PlayerPrefs.DeleteAll(), with the prefabs and scenes
    /// registered as example/ builds them, and drives the game with the player's typed commands.
    /// </summary>
    public abstract class GameTest
    {
        protected GameTest()
        {
            Host.Reset();
            UnityEngine.Purchasing.UnityPurchasing.PaidForTests = false;
            PlayerPrefs.DeleteAll();
            UnityEngine.Random.InitState(1);
            Scenes.Register();
        }

        /// <summary>Loads the map as the phone does on launch.</summary>
        protected void StartMap()
        {
            Host.LoadScene(0);
            Host.Frame();
        }

        /// <summary>Loads the battle on a mission, as Play does after saving LevelToLoad.</summary>
        protected void StartBattle(int mission)
        {
            PlayerPrefs.SetInt("LevelToLoad", mission);
            Host.LoadScene(2);
            Host.Frame();
        }

        /// <summary>Typed commands; each but show must be one a player can make (no refusal line).</summary>
        protected static string Do(params string[] commands)
        {
            string[] outputs = commands.Select(Commands.Run).ToArray();
            for (int i = 0; i < commands.Length; i++)
                if (commands[i] != "show")
                    Assert.Equal(string.Empty, outputs[i]);
            return string.Join("\n", outputs);
        }

        /// <summary>What the commands print to the console: the scripts' log lines, sounds, ads and boards.</summary>
        protected static string Printed(params string[] commands)
        {
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Do(commands);
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        /// <summary>Whether the object of that name is on the screen (active in the hierarchy).</summary>
        protected static bool Active(string name)
        {
            GameObject go = Host.Find(name);
            return go != null && go.activeInHierarchy;
        }

        /// <summary>Days left of the builder's bought period, as its saved end date says.</summary>
        protected static double PurchaseDaysLeft()
        {
            var end = new DateTime(long.Parse(PlayerPrefs.GetString("ConstructorPurchaseEnd")), DateTimeKind.Utc);
            return (end - DateTime.UtcNow).TotalDays;
        }

        /// <summary>The text of a Text or UILabel object as the screen shows it.</summary>
        protected static string Screen(string name)
        {
            GameObject go = Host.Find(name);
            if (go == null)
                return null;
            var text = go.GetComponent<UnityEngine.UI.Text>();
            return text != null ? text.text : go.GetComponent<UILabel>().text;
        }

        protected static void NoErrors()
        {
            Assert.Empty(Host.Exceptions);
        }
    }
}
