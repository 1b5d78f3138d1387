// Stand-in for the Unity engine: Random, the engine's random numbers (one generator for the run).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static int seed { set { rng = new System.Random(value); } }

        public static float value { get { return (float)rng.NextDouble(); } }

        // min inclusive, max exclusive (max itself when min >= max).
        public static int Range(int min, int max) { return min < max ? rng.Next(min, max) : min; }

        // min and max inclusive.
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }
}
