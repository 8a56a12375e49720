using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Diagnostics;
using System.Threading;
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
        private const float FRAME_TIME = 1f / 60f;
        private const int MAX_REPLY_MILLISECONDS = 5000;

        public const string DEFAULT_APP = "TurboSlots";

        /// <summary>
        /// Starts the app (its own resources folder, TurboSlots by default) on the data folder, the
        /// server stand-in, and the launch scene, and runs the first frame (AppEnvironment.Start).
        /// Each start is a new process for the game: the settings it read and the coin store it set up
        /// before are forgotten. prepare sets the server's replies before the game asks anything.
        /// </summary>
        public static GameServerStandIn Start(string dataFolder, string app = DEFAULT_APP, Action<GameServerStandIn> prepare = null)
        {
            EngineHost.Start(dataFolder, null, app);
            typeof(GameConfig).GetField("_data", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(CoinStoreManager).GetField("_soreManager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            GameServerStandIn server = new GameServerStandIn(new Uri(GameConfig.data.SERVER_URL).Port);
            // The server's races run by the device's clock, which runs with the frames.
            server.Clock = () => Time.realtimeSinceStartup;
            server.Start();
            prepare?.Invoke(server);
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
        /// A tap on the active object of that name (or path): its tk2d item raises its events; an
        /// object with a collider and no tk2d item gets the engine's OnMouseDown and OnMouseUp.
        /// Where several active objects share the name, index (from 1) picks one, in the order Show lists them.
        /// </summary>
        public static bool Tap(string name, int index = 1)
        {
            EngineHost.RunPendingStarts();
            GameObject target = index == 1 ? GameObject.Find(name)
                : EngineHost.AllGameObjects().Where(g => g.activeInHierarchy && g.name == name).ElementAtOrDefault(index - 1);
            tk2dUIItem item = target != null ? target.GetComponent<tk2dUIItem>() : null;
            if (item == null)
            {
                if (target == null || (target.GetComponent<Collider>() == null && target.GetComponent<Collider2D>() == null))
                {
                    return false;
                }
                target.SendMessage("OnMouseDown");
                target.SendMessage("OnMouseUp");
                EngineHost.Frame();
                return true;
            }
            item.SimulateClick();
            EngineHost.Frame();
            return true;
        }

        /// <summary>
        /// A finger drawn across the active object of that name (or path) with a collider, left to right through its
        /// middle, from inside its left quarter to just past it: the mouse goes down, moves and goes up, one frame each.
        /// </summary>
        public static bool Swipe(string name)
        {
            GameObject target = GameObject.Find(name);
            Bounds? box = target?.GetComponent<Collider2D>()?.bounds ?? target?.GetComponent<Collider>()?.bounds;
            if (box == null)
            {
                return false;
            }
            Vector3 from = Camera.main.WorldToScreenPoint(new Vector3(box.Value.min.x + box.Value.size.x / 4f, box.Value.center.y, box.Value.center.z));
            Vector3 to = Camera.main.WorldToScreenPoint(new Vector3(box.Value.max.x + 1f, box.Value.center.y, box.Value.center.z));
            EngineHost.PressMouse(from);
            EngineHost.Frame();
            EngineHost.MoveMouse(to);
            EngineHost.Frame();
            EngineHost.ReleaseMouse(to);
            EngineHost.Frame();
            return true;
        }

        /// <summary>
        /// A press of the device's key of that name (e.g. Escape, Android's back key).
        /// </summary>
        public static bool Key(string name)
        {
            KeyCode key;
            if (!Enum.TryParse(name, true, out key))
            {
                return false;
            }
            EngineHost.PressKey(key);
            EngineHost.Frame();
            return true;
        }

        /// <summary>
        /// Text typed into the active text field of that name (or path): a tap gives it the focus,
        /// the keyboard writes the text, and closing the keyboard takes the focus away.
        /// </summary>
        public static bool Type(string name, string text)
        {
            GameObject target = GameObject.Find(name);
            tk2dUITextInput input = target != null ? target.GetComponent<tk2dUITextInput>() : null;
            if (input == null)
            {
                return false;
            }
            input.SetFocus(true);
            EngineHost.Frame();
            input.Text = text;
            input.SetFocus(false);
            EngineHost.Frame();
            return true;
        }

        /// <summary>
        /// A drag on the scroll area of that name that leaves it at this position (0 to 1).
        /// </summary>
        public static bool Scroll(string name, float position)
        {
            GameObject target = GameObject.Find(name);
            tk2dUIScrollableArea area = target != null ? target.GetComponent<tk2dUIScrollableArea>() : null;
            if (area == null)
            {
                return false;
            }
            area.Value = position;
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

        /// <summary>
        /// Lets that much game time pass, frame by frame. A server reply takes real time to
        /// arrive, so while one is on its way the next frame waits for it (a few seconds at most),
        /// as the device's frames would: game time never outruns the server.
        /// </summary>
        public static void Wait(float seconds)
        {
            for (float waited = 0f; waited < seconds; waited += FRAME_TIME)
            {
                Stopwatch reply = Stopwatch.StartNew();
                while (EngineHost.BackgroundWork > 0 && reply.ElapsedMilliseconds < MAX_REPLY_MILLISECONDS)
                {
                    Thread.Sleep(1);
                }
                EngineHost.Frame(FRAME_TIME);
            }
        }
    }
}
