// Stand-in for the Unity engine: Time, advanced by Host.RunFrame.
namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;

        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// Equals time here; in Unity it is the start time of the latest FixedUpdate.
        /// </summary>
        public static float fixedTime { get { return time; } }
        public static int frameCount { get; internal set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        internal static void Advance(float dt)
        {
            deltaTime = dt * scale;
            realtimeSinceStartup += dt;
            time += deltaTime;
            frameCount++;
        }

        internal static void Reset()
        {
            deltaTime = time = realtimeSinceStartup = 0f;
            frameCount = 0;
            scale = 1f;
        }
    }
}
