// Stand-in for Unity's UnityEngine.Experimental.Rendering.GraphicsFormat: the formats the project names.
namespace UnityEngine.Experimental.Rendering
{
    public enum GraphicsFormat { None = 0, R8_UInt }
}
