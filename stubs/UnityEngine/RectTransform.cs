// Stand-in for Unity's RectTransform: anchors, pivot, size and offsets, with rect worked out from the parent's rect (a root Canvas spans the screen).
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public enum Edge { Left, Right, Top, Bottom }

        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        Rect ParentRect => m_parent is RectTransform p ? p.rect : default;

        public Rect rect
        {
            get
            {
                // Any Canvas without a RectTransform parent spans the screen here; in Unity a
                // world-space canvas keeps its own size.
                var size = m_parent is not RectTransform && gameObject.GetComponent<Canvas>() != null
                    ? new Vector2(Screen.width, Screen.height)
                    : Mul(ParentRect.size, anchorMax - anchorMin) + sizeDelta;
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        // Where anchoredPosition is measured from: the pivot's spot inside the anchors, in the parent's space.
        Vector2 AnchorReference
        {
            get
            {
                var r = ParentRect;
                return r.position + Mul(r.size, anchorMin + Mul(anchorMax - anchorMin, pivot));
            }
        }

        internal override Vector3 GetLocalPosition()
        {
            var p = AnchorReference + anchoredPosition;
            return new Vector3(p.x, p.y, m_localPosition.z);
        }

        internal override void SetLocalPosition(Vector3 value)
        {
            anchoredPosition = new Vector2(value.x, value.y) - AnchorReference;
            m_localPosition.z = value.z;
        }

        public Vector2 offsetMin
        {
            get => anchoredPosition - Mul(sizeDelta, pivot);
            set
            {
                var offset = value - offsetMin;
                sizeDelta -= offset;
                anchoredPosition += Mul(offset, Vector2.one - pivot);
            }
        }

        public Vector2 offsetMax
        {
            get => anchoredPosition + Mul(sizeDelta, Vector2.one - pivot);
            set
            {
                var offset = value - offsetMax;
                sizeDelta += offset;
                anchoredPosition += Mul(offset, pivot);
            }
        }

        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            bool vertical = edge == Edge.Top || edge == Edge.Bottom, end = edge == Edge.Top || edge == Edge.Right;
            float anchor = end ? 1f : 0f, pivotOnAxis = vertical ? pivot.y : pivot.x;
            float position = end ? -inset - size * (1f - pivotOnAxis) : inset + size * pivotOnAxis;
            Vector2 On(Vector2 v, float value) => vertical ? new Vector2(v.x, value) : new Vector2(value, v.y);
            (anchorMin, anchorMax, sizeDelta, anchoredPosition) = (On(anchorMin, anchor), On(anchorMax, anchor), On(sizeDelta, size), On(anchoredPosition, position));
        }

        internal override void CopyFrom(Transform source)
        {
            base.CopyFrom(source);
            if (source is not RectTransform r) return;
            (anchorMin, anchorMax, pivot, anchoredPosition, sizeDelta) = (r.anchorMin, r.anchorMax, r.pivot, r.anchoredPosition, r.sizeDelta);
        }

        static Vector2 Mul(Vector2 a, Vector2 b) => new Vector2(a.x * b.x, a.y * b.y);
    }
}
