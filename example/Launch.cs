using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using GameServer;
using MelriRia;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Unity's part of the launch: the engine, the game-server stand-in at the address the shipped
    /// GameConfig names, the launch scene's objects, and the device's taps. No game logic.
    /// </summary>
    public static class Launch
    {
        /// <summary>
        /// Starts the engine on the data folder, the server stand-in, and the launch scene, and
        /// runs the first frame (AppEnvironment.Start).
        /// </summary>
        public static GameServerStandIn Start(string dataFolder)
        {
            EngineHost.Start(dataFolder);
            GameServerStandIn server = new GameServerStandIn(new Uri(GameConfig.data.SERVER_URL).Port);
            server.Start();
            CreateLaunchScene();
            EngineHost.Frame();
            return server;
        }

        /// <summary>
        /// What the launch scene holds: the camera, the resource manager and the app environment.
        /// </summary>
        public static void CreateLaunchScene()
        {
            GameObject camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.AddComponent<tk2dCamera>();
            new GameObject("ResourceManager").AddComponent<ResourceManager>();
            new GameObject("AppEnvironment").AddComponent<AppEnvironment>();
        }

        /// <summary>
        /// A tap on the active object of that name (or path): its tk2d item raises its events.
        /// </summary>
        public static bool Tap(string name)
        {
            GameObject target = GameObject.Find(name);
            tk2dUIItem item = target != null ? target.GetComponent<tk2dUIItem>() : null;
            if (item == null)
            {
                return false;
            }
            item.SimulateClick();
            EngineHost.Frame();
            return true;
        }

        /// <summary>
        /// The texts now on screen (name: text) and the objects that can be tapped.
        /// </summary>
        public static string Show()
        {
            StringBuilder shown = new StringBuilder();
            foreach (GameObject go in EngineHost.AllGameObjects().Where(g => g.activeInHierarchy))
            {
                ITextComponent text = (ITextComponent)go.GetComponent(typeof(ITextComponent));
                if (text != null && !string.IsNullOrEmpty(text.text))
                {
                    shown.AppendLine(go.name + ": " + text.text.Replace("\n", " "));
                }
            }
            IEnumerable<string> tappable = EngineHost.AllGameObjects()
                .Where(g => g.activeInHierarchy && g.GetComponent<tk2dUIItem>() != null && g.GetComponent<tk2dUIItem>().enabled)
                .Select(g => g.name);
            shown.AppendLine("tappable: " + string.Join(", ", tappable));
            return shown.ToString();
        }

        public static void Wait(string seconds)
        {
            EngineHost.RunFor(float.Parse(seconds, CultureInfo.InvariantCulture));
        }
    }
}
