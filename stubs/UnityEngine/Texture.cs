// Stand-in for Unity's Texture, Texture2D and Sprite: assets that hold their size and draw nothing.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture { }

    public class Sprite : Object { }
}
