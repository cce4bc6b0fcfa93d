// Stand-in for Unity's Vector2Int and Vector3Int: integer vectors (Vector2Int with exact ==).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Vector2Int
    {
        public int x, y;

        public Vector2Int(int x, int y) { this.x = x; this.y = y; }

        public static Vector2Int zero => default;
        public static bool operator ==(Vector2Int a, Vector2Int b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(Vector2Int a, Vector2Int b) => !(a == b);
    }

    /// <summary>
    /// Unlike Unity's Vector3Int, this stub defines no == operator.
    /// </summary>
    [Serializable]
    public struct Vector3Int
    {
        public int x, y, z;

        public Vector3Int(int x, int y, int z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3Int zero => default;
    }
}
