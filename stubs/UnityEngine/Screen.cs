// Stand-in for Unity's Screen: a portrait phone screen whose size and safe area the host may set.
namespace UnityEngine
{
    public static class Screen
    {
        static Rect? s_safeArea;

        static Screen() => Reset();

        public static int width { get; set; }
        public static int height { get; set; }
        public static Rect safeArea { get => s_safeArea ?? new Rect(0f, 0f, width, height); set => s_safeArea = value; }

        internal static void Reset()
        {
            (width, height, s_safeArea) = (1080, 1920, null);
        }
    }
}
