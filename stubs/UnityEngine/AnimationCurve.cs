// Stand-in for Unity's AnimationCurve and Keyframe: keys evaluated by cubic Hermite interpolation, clamped outside the keys.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Keyframe also has inWeight, outWeight and weightedMode; weighted tangents are not
    /// supported here.
    /// </summary>
    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
    }

    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] m_keys;

        public AnimationCurve() : this(new Keyframe[0]) { }

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public Keyframe[] keys
        {
            get => (Keyframe[])m_keys.Clone();
            set { m_keys = (Keyframe[])(value ?? new Keyframe[0]).Clone(); Array.Sort(m_keys, (p, q) => p.time.CompareTo(q.time)); }
        }

        public float Evaluate(float time)
        {
            if (m_keys.Length == 0) return 0f;
            if (time <= m_keys[0].time) return m_keys[0].value;
            int i = 1;
            while (i < m_keys.Length && m_keys[i].time < time) i++;
            if (i == m_keys.Length) return m_keys[i - 1].value;
            Keyframe k0 = m_keys[i - 1], k1 = m_keys[i];
            float dt = k1.time - k0.time;
            if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
            float s = (time - k0.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2f * s3 - 3f * s2 + 1f) * k0.value + (s3 - 2f * s2 + s) * dt * k0.outTangent
                 + (3f * s2 - 2f * s3) * k1.value + (s3 - s2) * dt * k1.inTangent;
        }
    }
}
