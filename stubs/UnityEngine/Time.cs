// Stand-in for Unity's Time: simulated clocks advanced by StandInEngine once per frame (scaled, unscaled and "real" time).
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeAsDouble, unscaledTimeAsDouble;

        public static float time => (float)timeAsDouble;
        public static float deltaTime { get; private set; }
        public static float unscaledTime => (float)unscaledTimeAsDouble;
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup => (float)unscaledTimeAsDouble;
        internal static double realtimeSinceStartupAsDouble => unscaledTimeAsDouble;
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Advance(float realDelta)
        {
            frameCount++;
            unscaledDeltaTime = realDelta;
            deltaTime = realDelta * timeScale;
            unscaledTimeAsDouble += realDelta;
            timeAsDouble += deltaTime;
        }

        internal static void Reset()
        {
            timeAsDouble = unscaledTimeAsDouble = 0;
            deltaTime = unscaledDeltaTime = 0f;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
