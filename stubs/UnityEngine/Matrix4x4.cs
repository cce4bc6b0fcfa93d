// Stand-in for Unity's Matrix4x4: a 4x4 float matrix (mRowColumn fields); the project builds scale matrices for GUI.matrix.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Matrix4x4
    {
        public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;

        public static Matrix4x4 identity => Scale(new Vector3(1f, 1f, 1f));
        public static Matrix4x4 Scale(Vector3 v) => new Matrix4x4 { m00 = v.x, m11 = v.y, m22 = v.z, m33 = 1f };
    }
}
