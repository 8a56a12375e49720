// Stand-in for the Unity engine (UnityEngine): Random, a seeded generator the host and tests can seed.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random generator = new System.Random(EngineHost.DefaultSeed);

        public static void InitState(int seed) => generator = new System.Random(seed);

        // A float in [0, 1], both ends included.
        public static float value => (float)(generator.Next() / (double)(int.MaxValue - 1));

        // min inclusive, max exclusive; min when they are equal.
        public static int Range(int min, int max) =>
            min < max ? generator.Next(min, max) : min > max ? generator.Next(max + 1, min + 1) : min;

        // Both ends included.
        public static float Range(float min, float max) => min + (max - min) * value;
    }
}
