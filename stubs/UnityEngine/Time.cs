// Stand-in for Unity's Time: simulated clocks advanced by StandInEngine once per frame (scaled and unscaled).
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeAsDouble;

        public static float time => (float)timeAsDouble;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float realDelta)
        {
            frameCount++;
            unscaledDeltaTime = realDelta;
            // Unlike Unity, this does not cap deltaTime at maximumDeltaTime.
            deltaTime = realDelta * timeScale;
            timeAsDouble += deltaTime;
        }

        internal static void Reset()
        {
            timeAsDouble = 0;
            deltaTime = unscaledDeltaTime = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }
}
