// Stand-in for Unity's UnityEngine.Time: advanced only by Host.Frame (scaled and unscaled clocks).
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD, unscaledTimeD;
        static float scale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time => (float)timeD;
        public static int frameCount { get; private set; }
        public static float timeScale
        {
            get => scale;
            set { if (value < 0f) Debug.LogError("Time.timeScale can't be negative"); else scale = value; }
        }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            // No maximumDeltaTime cap, unlike Unity: a long frame's whole dt goes into deltaTime
            // and time.
            deltaTime = dt * scale;
            timeD += deltaTime;
            unscaledTimeD += dt;
            frameCount++;
        }

        internal static void ResetState()
        {
            timeD = unscaledTimeD = 0; scale = 1f; deltaTime = unscaledDeltaTime = 0f; frameCount = 0;
        }
    }
}
