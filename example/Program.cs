using System;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Starts the game as the phone would: registers the prefabs and scenes, loads the map (scene 0),
    /// then runs frames on typed commands, one a line, until the input ends or "quit".
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            Scenes.Register();
            Host.LoadScene(0);
            Host.Frame();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit")
                    break;
                string output = Commands.Run(line);
                if (!string.IsNullOrEmpty(output))
                    Console.WriteLine(output);
            }
        }
    }
}
