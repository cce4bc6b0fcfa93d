// Stand-in for Unity's RenderTexture (+RenderTextureFormat): a target texture; temporaries are tracked while live.
using System.Collections.Generic;
using UnityEngine.Experimental.Rendering;

namespace UnityEngine
{
    public enum RenderTextureFormat { ARGB32 = 0, RGB565 = 4 }

    public class RenderTexture : Texture
    {
        internal static readonly HashSet<RenderTexture> s_temporaries = new HashSet<RenderTexture>();

        static RenderTexture() => StandInEngine.Resetting += s_temporaries.Clear;

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format = RenderTextureFormat.ARGB32)
        {
            // Depth and format are dropped here, whereas Unity keeps both.
            this.width = width; this.height = height;
        }

        public static RenderTexture active { get; set; }
        public GraphicsFormat stencilFormat { get; set; }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
        {
            // Always a new texture here, whereas Unity reuses released temporaries that match.
            var rt = new RenderTexture(width, height, depthBuffer, format);
            s_temporaries.Add(rt);
            return rt;
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            if (temp != null) s_temporaries.Remove(temp);
        }
    }

    public static partial class StandInEngine
    {
        public static IReadOnlyCollection<RenderTexture> LiveTemporaryRenderTextures => RenderTexture.s_temporaries;
    }
}
