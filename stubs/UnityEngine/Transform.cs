// Stand-in for Unity's Transform and Space: a parent/child hierarchy with local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition;

        public Vector3 localPosition { get => GetLocalPosition(); set => SetLocalPosition(value); }
        internal virtual Vector3 GetLocalPosition() => m_localPosition;
        internal virtual void SetLocalPosition(Vector3 value) => m_localPosition = value;
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => m_parent is null ? localPosition : m_parent.TransformPoint(localPosition);
            set => localPosition = m_parent is null ? value : m_parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => m_parent is null ? localRotation : m_parent.rotation * localRotation;
            set => localRotation = m_parent is null ? value : Quaternion.Inverse(m_parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => m_parent is null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale);
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;

        public Vector3 TransformPoint(Vector3 point)
        {
            var p = localPosition + localRotation * Vector3.Scale(localScale, point);
            return m_parent is null ? p : m_parent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var p = Quaternion.Inverse(localRotation) * ((m_parent is null ? point : m_parent.InverseTransformPoint(point)) - localPosition);
            return Divide(p, localScale);
        }

        static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        /// <summary>
        /// Read-only here, whereas assigning parent in Unity acts like SetParent with
        /// worldPositionStays true.
        /// </summary>
        public Transform parent => m_parent;
        public Transform root => m_parent is null ? this : m_parent.root;
        public int childCount => m_children.Count;
        public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, m_parent)) return;
            for (var t = parent; t is not null; t = t.m_parent)
                if (t == this) { Debug.LogError("Cannot make '" + name + "' a child of itself or of one of its children."); return; }
            bool wasActive = gameObject.activeInHierarchy;
            var (pos, rot, scale) = (position, rotation, lossyScale);
            m_parent?.m_children.Remove(this);
            m_parent = parent;
            parent?.m_children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                localScale = parent is null ? scale : Divide(scale, parent.lossyScale);
            }
            // No OnTransformParentChanged message is sent here, unlike Unity.
            if (wasActive != gameObject.activeInHierarchy) StandInEngine.RefreshTree(gameObject);
        }

        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
                if ((t = t.m_children.FirstOrDefault(c => c.name == part)) is null) return null;
            return t;
        }

        internal virtual void CopyFrom(Transform source)
        {
            m_localPosition = source.m_localPosition;
            localRotation = source.localRotation;
            localScale = source.localScale;
        }

        // AddComponent<RectTransform>() on a plain GameObject turns its Transform into a RectTransform in place.
        internal RectTransform SwapForRect()
        {
            var rect = new RectTransform { m_gameObject = gameObject, m_parent = m_parent, m_children = m_children };
            rect.CopyFrom(this);
            rect.localPosition = localPosition;
            if (m_parent is not null) m_parent.m_children[m_parent.m_children.IndexOf(this)] = rect;
            foreach (var child in m_children) child.m_parent = rect;
            gameObject.m_components[0] = rect;
            m_destroyed = true;
            s_all.Remove(this);
            return rect;
        }
    }
}
