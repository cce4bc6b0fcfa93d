// Stand-in for Unity's Input: a tap queued by StandInEngine.Touch is seen as a mouse click during one frame.
namespace UnityEngine
{
    public static class Input
    {
        internal static Vector2? s_queued, s_current;

        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && s_current.HasValue;

        internal static void NextFrame()
        {
            (s_current, s_queued) = (s_queued, null);
            if (s_current.HasValue) mousePosition = s_current.Value;
        }

        internal static void Reset() => (s_queued, s_current, mousePosition) = (null, null, Vector3.zero);
    }
}
