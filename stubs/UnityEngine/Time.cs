// Stand-in for the Unity engine (UnityEngine): Time, engine time that advances only when the host runs frames.
namespace UnityEngine
{
    public static class Time
    {
        static double now, unscaledNow, fixedNow;
        static float frameDelta, unscaledFrameDelta;
        static bool inFixedStep;

        public static float time => (float)(inFixedStep ? fixedNow : now);
        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta;
        public static float unscaledTime => (float)unscaledNow;
        public static float unscaledDeltaTime => unscaledFrameDelta;
        /// <summary>
        /// Unity reads a real clock here, which moves even within a frame; this stub gives the same
        /// value as unscaledTime.
        /// </summary>
        public static float realtimeSinceStartup => (float)unscaledNow;
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Reset()
        {
            now = unscaledNow = fixedNow = 0;
            frameDelta = unscaledFrameDelta = 0f;
            inFixedStep = false;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }

        internal static void Advance(float unscaledDelta)
        {
            frameCount++;
            unscaledFrameDelta = unscaledDelta;
            frameDelta = unscaledDelta * timeScale;
            unscaledNow += unscaledDelta;
            now += frameDelta;
        }

        // Starts the next fixed step if one is due before the current frame time.
        internal static bool NextFixedStep()
        {
            if (fixedDeltaTime <= 0f || fixedNow + fixedDeltaTime > now + 1e-6) return false;
            fixedNow += fixedDeltaTime;
            inFixedStep = true;
            return true;
        }

        internal static void EndFixedStep() => inFixedStep = false;
    }
}
