using System;
using System.Globalization;
using System.IO;
using GameServer;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Runs the game: one player action per line on standard input — `tap NAME`, `swipe NAME`,
    /// `scroll NAME POSITION` (0 to 1), `key NAME` (a device key, e.g. Escape), `wait SECONDS`,
    /// `show`, `quit`, and for the server `race MACHINES [SECONDS]` (the server runs a race on those
    /// dash-separated machines; `race off` ends it). The argument names the app (TurboSlots, PandaSlots, VideoPoker,
    /// SlotBonanza; TurboSlots without one); `--data DIR` keeps the player's data in DIR (a new
    /// folder otherwise).
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string app = Launch.DEFAULT_APP;
            string dataFolder = Path.Combine(Path.GetTempPath(), "melriria-" + Guid.NewGuid().ToString("N"));
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length) dataFolder = args[++i];
                else app = args[i];
            }
            using (GameServerStandIn server = Launch.Start(dataFolder, app))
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
                        case "swipe":
                            if (!Launch.Swipe(argument)) Console.WriteLine("nothing to swipe named " + argument);
                            break;
                        case "key":
                            if (!Launch.Key(argument)) Console.WriteLine("no key named " + argument);
                            break;
                        case "scroll":
                            string[] scroll = argument.Split(' ');
                            if (!Launch.Scroll(scroll[0], float.Parse(scroll[scroll.Length - 1], CultureInfo.InvariantCulture))) Console.WriteLine("nothing to scroll named " + scroll[0]);
                            break;
                        case "wait":
                            Launch.Wait(float.Parse(argument, CultureInfo.InvariantCulture));
                            break;
                        case "race":
                            string[] race = argument.Split(' ');
                            server.SetRace(race[0] == "off" ? null : race[0], race.Length > 1 ? int.Parse(race[1], CultureInfo.InvariantCulture) : 3600);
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
