// Stand-in for Unity's IMGUI data types: GUIStyle, GUIStyleState, GUISkin, GUIContent, GUILayoutOption, RectOffset, FontStyle (values held, nothing drawn).
namespace UnityEngine
{
    public enum FontStyle { Normal, Bold, Italic }

    public class RectOffset
    {
        public int left, right, top, bottom;

        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }

        public int horizontal => left + right;
        public int vertical => top + bottom;
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public static GUIStyle none { get; } = new GUIStyle();

        public bool richText, stretchWidth, wordWrap;
        public int fontSize;
        public FontStyle fontStyle;
        public RectOffset margin = new RectOffset();
        public GUIStyleState normal = new GUIStyleState();

        public GUIStyle() { }

        public GUIStyle(GUIStyle other)
        {
            richText = other.richText; stretchWidth = other.stretchWidth; wordWrap = other.wordWrap;
            fontSize = other.fontSize; fontStyle = other.fontStyle;
            margin = new RectOffset(other.margin.left, other.margin.right, other.margin.top, other.margin.bottom);
            normal.textColor = other.normal.textColor;
        }
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle(), button = new GUIStyle(), box = new GUIStyle(), verticalScrollbar = new GUIStyle();
        public GUIStyle[] customStyles = { new GUIStyle() };
    }

    public class GUIContent
    {
        public string text;
        public Texture image;

        public GUIContent(string text) => this.text = text;
        /// <summary>
        /// The tooltip argument is ignored in this stub, while Unity's GUIContent keeps it in its
        /// tooltip field.
        /// </summary>
        public GUIContent(string text, string tooltip) => this.text = text;
        public GUIContent(Texture image) => this.image = image;
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption() { }
    }
}
