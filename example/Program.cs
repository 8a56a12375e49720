using System;
using System.Globalization;
using System.IO;
using GameServer;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Runs the game: one player action per line on standard input — `tap NAME`, `wait SECONDS`,
    /// `show`, `quit`. `--data DIR` keeps the player's data in DIR (a new folder otherwise).
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string dataFolder = args.Length > 1 && args[0] == "--data"
                ? args[1]
                : Path.Combine(Path.GetTempPath(), "melriria-" + Guid.NewGuid().ToString("N"));
            using (GameServerStandIn server = Launch.Start(dataFolder))
            {
                string line;
                while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
                {
                    string[] words = line.Trim().Split(new[] { ' ' }, 2);
                    string argument = words.Length > 1 ? words[1].Trim() : "";
                    switch (words[0])
                    {
                        case "tap":
                            if (!Launch.Tap(argument)) Console.WriteLine("nothing to tap named " + argument);
                            break;
                        case "wait":
                            Launch.Wait(float.Parse(argument, CultureInfo.InvariantCulture));
                            break;
                        case "show":
                            Console.Write(Launch.Show());
                            break;
                        case "quit":
                            EngineHost.Shutdown();
                            return 0;
                        case "":
                            break;
                        default:
                            Console.WriteLine("unknown command: " + words[0]);
                            break;
                    }
                }
                EngineHost.Shutdown();
            }
            return 0;
        }
    }
}
