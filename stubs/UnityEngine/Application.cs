// Stand-in for the Unity engine (UnityEngine): Application (platform, data path, quitting, links, log event) and RuntimePlatform.
using System;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public static class Application
    {
        public static bool isPlaying { get; internal set; }
        public static string persistentDataPath => EngineHost.DataFolder;
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;
        public static int targetFrameRate { get; set; } = -1;
        public static string version => "1.0";
        internal static bool quitRequested;

        public static event Action<string, string, LogType> logMessageReceived;

        public static void Quit() => quitRequested = true;

        // There is no browser or store app: the link is only logged.
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

        // Scenes are not shipped: the operation completes on the next frame having loaded nothing.
        public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
        {
            Debug.LogWarning($"Scene '{levelName}' couldn't be loaded: no scene of that name exists.");
            return new AsyncOperation(Time.frameCount + 1);
        }

        internal static void Reset()
        {
            isPlaying = true;
            platform = RuntimePlatform.Android;
            targetFrameRate = -1;
            quitRequested = false;
            logMessageReceived = null;
        }

        internal static void RaiseLogMessage(string condition, string stackTrace, LogType type) =>
            logMessageReceived?.Invoke(condition, stackTrace, type);
    }
}
