using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using GameServer;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Runs the game: one player action per line on standard input — `tap NAME [#K]`, `swipe NAME`,
    /// `scroll NAME POSITION` (0 to 1), `type NAME TEXT` (typed into a text field), `key NAME` (a device key, e.g. Escape), `wait SECONDS`,
    /// `show`, `quit`, and for the server `race MACHINES [SECONDS]` (the server runs a race on those
    /// dash-separated machines; `race off` ends it), `reply ROUTE JSON` (the route answers that;
    /// `reply ROUTE` alone restores its default) and `fail ROUTE` (the route fails; `fail ROUTE off`
    /// ends it). Server commands given before the first other command are set before the app
    /// starts, so the launch's requests get them too. The argument names the app (TurboSlots, PandaSlots, VideoPoker,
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
            List<string> beforeStart = new List<string>();
            string line = Console.ReadLine();
            while (line != null && ServerCommand(null, line))
            {
                beforeStart.Add(line);
                line = Console.ReadLine();
            }
            using (GameServerStandIn server = Launch.Start(dataFolder, app, started => beforeStart.ForEach(command => ServerCommand(started, command))))
            {
                for (; line != null; line = EngineHost.QuitRequested ? null : Console.ReadLine())
                {
                    if (ServerCommand(server, line)) continue;
                    string[] words = line.Trim().Split(new[] { ' ' }, 2);
                    string argument = words.Length > 1 ? words[1].Trim() : "";
                    switch (words[0])
                    {
                        case "tap":
                            // "tap NAME #K": the K-th of the active objects that share the name.
                            int mark = argument.LastIndexOf(" #", StringComparison.Ordinal);
                            int index;
                            if (mark < 0 || !int.TryParse(argument.Substring(mark + 2), out index)) index = 1;
                            else argument = argument.Substring(0, mark);
                            if (!Launch.Tap(argument, index)) Console.WriteLine("nothing to tap named " + argument);
                            break;
                        case "swipe":
                            if (!Launch.Swipe(argument)) Console.WriteLine("nothing to swipe named " + argument);
                            break;
                        case "key":
                            if (!Launch.Key(argument)) Console.WriteLine("no key named " + argument);
                            break;
                        case "type":
                            string[] typed = argument.Split(new[] { ' ' }, 2);
                            if (!Launch.Type(typed[0], typed.Length > 1 ? typed[1] : "")) Console.WriteLine("no text field named " + typed[0]);
                            break;
                        case "scroll":
                            string[] scroll = argument.Split(' ');
                            if (!Launch.Scroll(scroll[0], float.Parse(scroll[scroll.Length - 1], CultureInfo.InvariantCulture))) Console.WriteLine("nothing to scroll named " + scroll[0]);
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

        /// <summary>
        /// Whether the line is a server command; when there is a server, it is set.
        /// </summary>
        private static bool ServerCommand(GameServerStandIn server, string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 3);
            string route = words.Length > 1 ? words[1] : "";
            string rest = words.Length > 2 ? words[2].Trim() : null;
            switch (words[0])
            {
                case "race":
                    server?.SetRace(route == "off" ? null : route, rest != null ? int.Parse(rest, CultureInfo.InvariantCulture) : 3600);
                    return true;
                case "reply":
                    server?.SetReply(route, rest);
                    return true;
                case "fail":
                    server?.SetFailure(route, rest != "off");
                    return true;
                default:
                    return false;
            }
        }
    }
}
