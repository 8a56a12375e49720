// Stand-in for the Unity engine (UnityEngine): EngineHost, the host's handle on the engine (not Unity API): start, run frames, shut down.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const int DefaultSeed = 12345;
        static int backgroundWork;

        public static string DataFolder { get; private set; }
        public static string ResourcesFolder { get; private set; }
        public static bool Running { get; private set; }

        // Exceptions thrown by game callbacks (they are also logged, and the frame goes on).
        public static List<Exception> Exceptions { get; } = new List<Exception>();

        public static bool QuitRequested => Application.quitRequested;

        public static RuntimePlatform Platform
        {
            get => Application.platform;
            set => Application.platform = value;
        }

        public static IEnumerable<GameObject> SceneRoots => Scene.Objects().FindAll(g => g.Parent == null);
        public static IEnumerable<GameObject> AllGameObjects() => Scene.Objects().ToArray();

        // Resets all engine state and loads PlayerPrefs from the data folder; Resources look in the app's own folder first.
        public static void Start(string dataFolder, string resourcesFolder = null, string app = null)
        {
            Scene.Reset();
            Scheduler.Reset();
            Resources.Reset(resourcesFolder ?? Path.Combine(AppContext.BaseDirectory, "Resources"), app);
            Exceptions.Clear();
            Time.Reset();
            Random.InitState(DefaultSeed);
            Input.Reset();
            Application.Reset();
            SystemInfo.Reset();
            Screen.Reset();
            AudioListener.Reset();
            DataFolder = Path.GetFullPath(dataFolder);
            ResourcesFolder = Resources.Folder;
            Directory.CreateDirectory(DataFolder);
            PlayerPrefs.Load(DataFolder);
            Running = true;
        }

        // One frame: Starts, FixedUpdates, Update, coroutines, Invokes, LateUpdate, end of frame, destruction.
        public static void Frame(float deltaTime = 1f / 60f)
        {
            Time.Advance(deltaTime);
            Scene.RunStarts();
            while (Time.NextFixedStep())
            {
                Scene.RunFrameMessage(m => m.FixedUpdate);
                Physics.Step();
                Physics2D.Step();
                Scheduler.Resume(Wait.FixedUpdate);
                Time.EndFixedStep();
            }
            Input.SendMouseEvents();
            Scene.RunFrameMessage(m => m.Update);
            Scheduler.Resume(Wait.NextFrame);
            Scheduler.RunInvokes();
            Scene.RunFrameMessage(m => m.LateUpdate);
            Scheduler.Resume(Wait.EndOfFrame);
            Scene.RunDestroys();
            Input.EndFrame();
        }

        // Starts the components that became live since the last frame, as the engine does before it delivers input.
        public static void RunPendingStarts() => Scene.RunStarts();

        // Runs frames until the given unscaled time has passed.
        public static void RunFor(float seconds, float deltaTime = 1f / 60f)
        {
            int frames = (int)Math.Ceiling(seconds / deltaTime - 1e-4);
            for (int i = 0; i < frames; i++) Frame(deltaTime);
        }

        // Runs frames until the condition holds (checked before each frame) or maxSeconds of unscaled time passed.
        public static bool RunUntil(Func<bool> condition, float maxSeconds, float deltaTime = 1f / 60f)
        {
            int frames = (int)Math.Ceiling(maxSeconds / deltaTime - 1e-4);
            for (int i = 0; i < frames; i++)
            {
                if (condition()) return true;
                if (BackgroundWork > 0) Thread.Sleep(1);
                Frame(deltaTime);
            }
            return condition();
        }

        public static void Pause(bool paused) => Scene.Broadcast(m => m.OnApplicationPause, paused);

        // OnApplicationQuit, then everything is destroyed and PlayerPrefs are saved.
        public static void Shutdown()
        {
            if (!Running) return;
            Scene.Broadcast(m => m.OnApplicationQuit);
            Scene.DestroyAll();
            Application.isPlaying = false;
            Scheduler.Reset();
            PlayerPrefs.Save();
            Running = false;
        }

        // Input the host feeds in for the next frame; mouse down/up, key presses and touches last one frame.
        public static void PressMouse(Vector3 position) => Input.SetMouse(position, true);
        public static void ReleaseMouse(Vector3 position) => Input.SetMouse(position, false);
        public static void MoveMouse(Vector3 position) => Input.mousePosition = position;
        public static void PressKey(KeyCode key) => Input.PressKey(key);
        public static void SetTouches(params Touch[] touches) => Input.touches = touches ?? new Touch[0];

        public static void SetScreenSize(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        // Background work in flight (WWW's HTTP, or another stand-in's): RunUntil then sleeps a millisecond between frames.
        public static int BackgroundWork => Volatile.Read(ref backgroundWork);
        public static void BackgroundWorkStarted() => Interlocked.Increment(ref backgroundWork);
        public static void BackgroundWorkEnded() => Interlocked.Decrement(ref backgroundWork);

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }
    }
}
