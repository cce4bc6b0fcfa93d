// Stand-in for the IMColorPicker IMGUI colour picker: DrawWindow shows one labelled text field per channel (0..1) through GUILayout.
using System.Globalization;
using UnityEngine;

namespace ImColorPicker
{
    /// <summary>
    /// Each channel field parses invariant-culture text, clamps it to 0..1, and keeps the old value
    /// if the text is unparsable.
    /// </summary>
    public class IMColorPicker
    {
        public Color color;

        public IMColorPicker(Color color) => this.color = color;

        public void DrawWindow()
        {
            GUILayout.BeginVertical();
            color.r = Channel("R", color.r);
            color.g = Channel("G", color.g);
            color.b = Channel("B", color.b);
            color.a = Channel("A", color.a);
            GUILayout.EndVertical();
        }

        private static float Channel(string name, float value)
        {
            GUILayout.BeginHorizontal();
            GUILayout.Label(name);
            var text = GUILayout.TextField(value.ToString(CultureInfo.InvariantCulture));
            GUILayout.EndHorizontal();
            return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var typed) ? Mathf.Clamp01(typed) : value;
        }
    }
}
