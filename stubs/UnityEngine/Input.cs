// Stand-in for Unity's Input, Touch and TouchPhase: a tap queued by StandInEngine.Touch is seen as a touch and a mouse click during one frame.
namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static Vector2? s_queued, s_current;

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => s_current.HasValue ? 1 : 0;
        public static Touch GetTouch(int index) => new Touch { position = s_current.Value, phase = TouchPhase.Began };
        public static bool GetMouseButtonDown(int button) => button == 0 && s_current.HasValue;
        public static float GetAxisRaw(string axisName) => 0f;

        internal static void NextFrame()
        {
            (s_current, s_queued) = (s_queued, null);
            if (s_current.HasValue) mousePosition = s_current.Value;
        }

        internal static void Reset() => (s_queued, s_current, mousePosition) = (null, null, Vector3.zero);
    }
}
