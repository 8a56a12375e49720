// Stand-in for the Unity engine (UnityEngine): Screen, Resolution, SleepTimeout and SystemInfo (plain device state).
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() => $"{width} x {height} @ {refreshRate}Hz";
    }

    public sealed class Screen
    {
        public static int width { get; internal set; } = 1136;
        public static int height { get; internal set; } = 640;
        /// <summary>
        /// A fixed value here, where Unity reports the display's dpi.
        /// </summary>
        public static float dpi => 326f;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };

        internal static void Reset()
        {
            width = 1136;
            height = 640;
            sleepTimeout = SleepTimeout.SystemSetting;
        }
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public sealed class SystemInfo
    {
        static string uniqueId;

        public static string deviceModel => "Stand-in Device";
        public static string operatingSystem => RuntimeInformation.OSDescription;

        // A stable id kept in the host's data folder.
        public static string deviceUniqueIdentifier
        {
            get
            {
                // Unity derives this id from the device; here a random GUID is written to this
                // file whenever the file is absent.
                string file = Path.Combine(EngineHost.DataFolder ?? AppContext.BaseDirectory, "device-id.txt");
                if (uniqueId != null && File.Exists(file)) return uniqueId;
                if (File.Exists(file)) return uniqueId = File.ReadAllText(file).Trim();
                uniqueId = Guid.NewGuid().ToString("N");
                File.WriteAllText(file, uniqueId);
                return uniqueId;
            }
        }

        internal static void Reset() => uniqueId = null;
    }
}
