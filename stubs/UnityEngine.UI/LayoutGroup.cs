// Stand-in for Unity's UI layout: vertical and grid groups place their active RectTransform children when
// LayoutRebuilder.ForceRebuildLayoutImmediate runs (children sized across the group, preferred heights stacked).
using System.Collections.Generic;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : MonoBehaviour
    {
        public RectOffset padding { get; } = new RectOffset();

        protected float Width => ((RectTransform)transform).rect.width;

        protected List<RectTransform> Children()
        {
            var list = new List<RectTransform>();
            foreach (Transform child in transform)
                if (child.gameObject.activeSelf && child is RectTransform rect) list.Add(rect);
            return list;
        }

        protected static float PreferredHeight(RectTransform rect)
        {
            var group = rect.GetComponent<LayoutGroup>();
            return group && group.enabled ? group.PreferredHeight() : rect.rect.height;
        }

        internal abstract float PreferredHeight();
        internal abstract void Arrange();
    }

    /// <summary>
    /// Unlike Unity's VerticalLayoutGroup, there is no spacing, childAlignment or control and
    /// expand options; children stack without gaps.
    /// </summary>
    public class VerticalLayoutGroup : LayoutGroup
    {
        internal override float PreferredHeight()
        {
            var children = Children();
            float height = padding.vertical;
            foreach (var child in children) height += PreferredHeight(child);
            return height;
        }

        internal override void Arrange()
        {
            var children = Children();
            float y = padding.top;
            foreach (var child in children)
            {
                child.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, padding.left, Width - padding.horizontal);
                float height = PreferredHeight(child);
                child.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, y, height);
                y += height;
            }
        }
    }

    /// <summary>
    /// Unity's constraint, startCorner, startAxis and childAlignment do not exist; cells always
    /// fill rows left to right, top down.
    /// </summary>
    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
        /// <summary>
        /// Getter only, so always zero; settable in Unity.
        /// </summary>
        public Vector2 spacing { get; }
        public int constraintCount { get; } = 2;

        private int Columns() => Mathf.Max(1, Mathf.FloorToInt((Width - padding.horizontal + spacing.x + 0.001f) / (cellSize.x + spacing.x)));

        internal override float PreferredHeight()
        {
            int count = Children().Count, rows = Mathf.CeilToInt(count / (float)Columns());
            return padding.vertical + rows * cellSize.y + Mathf.Max(0, rows - 1) * spacing.y;
        }

        internal override void Arrange()
        {
            var children = Children();
            int columns = Columns();
            for (int i = 0; i < children.Count; i++)
            {
                children[i].SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, padding.left + i % columns * (cellSize.x + spacing.x), cellSize.x);
                children[i].SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, padding.top + i / columns * (cellSize.y + spacing.y), cellSize.y);
            }
        }
    }

    /// <summary>
    /// Empty, unlike Unity's LayoutElement with its min, preferred and flexible sizes and
    /// ignoreLayout.
    /// </summary>
    public class LayoutElement : MonoBehaviour { }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) => Rebuild(layoutRoot);

        private static void Rebuild(Transform transform)
        {
            foreach (var group in transform.GetComponents<LayoutGroup>())
                if (group.isActiveAndEnabled) group.Arrange();
            foreach (Transform child in transform) Rebuild(child);
        }
    }
}
