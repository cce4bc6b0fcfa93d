// Stand-in for Unity's Canvas and CanvasGroup: hold their settings; draw nothing.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
        public float planeDistance { get; set; } = 100f;
        public int sortingOrder { get; set; }
        public float scaleFactor { get; set; } = 1f;
        public Canvas rootCanvas => transform.parent?.GetComponentInParent<Canvas>(true)?.rootCanvas ?? this;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }
}
