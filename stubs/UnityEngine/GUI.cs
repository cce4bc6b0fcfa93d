// Stand-in for Unity's IMGUI GUI and GUILayout: each OnGUI pass is recorded as text, one entry per control
// ("Label: x", "Button: x", "Toggle: x [x]", "Field: x", "Grid: a | [b]", "Toolbar: ..."), and returns the
// clicks and typing the host queued for it; layout groups and scroll views only nest.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class GUI
    {
        /// <summary>
        /// Only stored; Unity tints control backgrounds with backgroundColor and transforms all GUI
        /// drawing by matrix.
        /// </summary>
        public static Color backgroundColor;
        public static Matrix4x4 matrix;
        public static GUISkin skin;

        internal static List<string> s_pendingClicks = new List<string>();
        internal static Dictionary<int, string> s_pendingTyping = new Dictionary<int, string>();
        internal static IReadOnlyList<string> s_last;
        private static List<string> s_drawn = new List<string>(), s_clicks = new List<string>();
        private static Dictionary<int, string> s_typing = new Dictionary<int, string>();
        private static int s_depth, s_field;

        static GUI()
        {
            Clear();
            StandInEngine.Resetting += Clear;
        }

        private static void Clear()
        {
            backgroundColor = Color.white;
            matrix = Matrix4x4.identity;
            skin = new GUISkin();
            s_pendingClicks.Clear();
            s_pendingTyping.Clear();
            s_last = Array.Empty<string>();
        }

        internal static void BeginStandInPass()
        {
            s_drawn = new List<string>();
            s_clicks = s_pendingClicks;
            s_pendingClicks = new List<string>();
            s_typing = s_pendingTyping;
            s_pendingTyping = new Dictionary<int, string>();
            s_depth = s_field = 0;
        }

        internal static void EndStandInPass()
        {
            s_last = s_drawn;
            s_drawn = new List<string>();
            s_clicks.Clear();
            s_typing.Clear();
            if (s_depth != 0) Debug.LogError("GUI Error: " + s_depth + " layout group(s) begun in OnGUI were not ended.");
            s_depth = 0;
        }

        internal static void Record(string kind, string text) => s_drawn.Add(kind + ": " + text);

        internal static string Text(GUIContent content) =>
            content == null ? "" : string.IsNullOrEmpty(content.text) && content.image ? "[" + content.image.name + "]" : content.text;

        internal static bool Click(string text)
        {
            int index = s_clicks.IndexOf(text);
            if (index < 0) return false;
            s_clicks.RemoveAt(index);
            return true;
        }

        internal static string Field(string text, char? mask = null)
        {
            if (s_typing.Remove(s_field++, out var typed)) text = typed;
            Record("Field", mask == null || text == null ? text : new string(mask.Value, text.Length));
            return text;
        }

        internal static int Grid(string kind, int selected, string[] texts)
        {
            int clicked = Array.FindIndex(texts, Click);
            if (clicked >= 0) selected = clicked;
            Record(kind, string.Join(" | ", texts.Select((t, i) => i == selected ? "[" + t + "]" : t)));
            return selected;
        }

        internal static void Begin() => s_depth++;

        internal static void End()
        {
            if (s_depth == 0) throw new InvalidOperationException("EndLayoutGroup: BeginLayoutGroup must be called first.");
            s_depth--;
        }
    }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) => GUI.Record("Label", text);
        /// <summary>
        /// style arguments here and below are ignored; Unity draws with them.
        /// </summary>
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Record("Label", text);
        public static void Label(Texture image, params GUILayoutOption[] options) => Label(new GUIContent(image));
        public static void Label(GUIContent content, params GUILayoutOption[] options) => GUI.Record("Label", GUI.Text(content));
        public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options) => Label(content);

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            GUI.Record("Button", text);
            return GUI.Click(text);
        }

        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) => Button(text);

        public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
        {
            if (GUI.Click(text)) value = !value;
            GUI.Record("Toggle", text + (value ? " [x]" : " [ ]"));
            return value;
        }

        public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options) => Toggle(value, text);
        public static bool Toggle(bool value, GUIContent content, params GUILayoutOption[] options) => Toggle(value, GUI.Text(content));

        public static string TextField(string text, params GUILayoutOption[] options) => GUI.Field(text);
        public static string TextArea(string text, params GUILayoutOption[] options) => GUI.Field(text);
        public static string PasswordField(string password, char maskChar, params GUILayoutOption[] options) => GUI.Field(password, maskChar);
        /// <summary>
        /// xCount is ignored; Unity lays the buttons out in that many columns.
        /// </summary>
        public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options) => GUI.Grid("Grid", selected, texts);
        public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options) => GUI.Grid("Toolbar", selected, texts);

        /// <summary>
        /// Adds no gap and records nothing, whereas Unity's GUILayout.Space inserts the given
        /// pixels.
        /// </summary>
        public static void Space(float pixels) { }
        public static void BeginHorizontal(params GUILayoutOption[] options) => GUI.Begin();
        public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) => GUI.Begin();
        public static void EndHorizontal() => GUI.End();
        public static void BeginVertical(params GUILayoutOption[] options) => GUI.Begin();
        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) => GUI.Begin();
        public static void EndVertical() => GUI.End();

        /// <summary>
        /// The position comes back unchanged, since nothing scrolls; Unity returns it as the user
        /// scrolled, and the scrollbar flags and styles are ignored here.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
        {
            GUI.Begin();
            return scrollPosition;
        }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options) => BeginScrollView(scrollPosition);
        public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar, params GUILayoutOption[] options) => BeginScrollView(scrollPosition);
        public static void EndScrollView() => GUI.End();

        /// <summary>
        /// These options are blank, and every GUILayout call here ignores its options, whereas
        /// Unity sizes controls by them.
        /// </summary>
        public static GUILayoutOption Width(float width) => new GUILayoutOption();
        public static GUILayoutOption Height(float height) => new GUILayoutOption();
        public static GUILayoutOption MinWidth(float minWidth) => new GUILayoutOption();
        public static GUILayoutOption ExpandWidth(bool expand) => new GUILayoutOption();
        public static GUILayoutOption ExpandHeight(bool expand) => new GUILayoutOption();
    }
}
