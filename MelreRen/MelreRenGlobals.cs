using UnityEngine;

namespace MelreRen
{
    /// <summary>
    /// Styles shared by the debug pages. Each is built on first use, which is inside OnGUI, where
    /// GUI.skin can be read.
    /// </summary>
    public static class MelreRenGlobals
    {
        private static GUIStyle s_debugButtonStyle, s_debugBoxStyle, s_debugContainerIconStyle, s_debugInnerBoxStyle, s_debugKeyStyle;

        public static GUIStyle DebugButtonStyle => s_debugButtonStyle ??= new GUIStyle(GUI.skin.button) { fontSize = 20, wordWrap = true };

        public static GUIStyle DebugBoxStyle => s_debugBoxStyle ??= new GUIStyle(GUI.skin.box) { margin = new RectOffset(2, 2, 2, 2) };

        public static GUIStyle DebugContainerIconStyle => s_debugContainerIconStyle ??= new GUIStyle { margin = new RectOffset(0, 4, 2, 0) };

        public static GUIStyle DebugInnerBoxStyle => s_debugInnerBoxStyle ??= new GUIStyle(GUI.skin.box) { margin = new RectOffset(10, 2, 0, 2) };

        public static GUIStyle DebugKeyStyle => s_debugKeyStyle ??= new GUIStyle(GUI.skin.label) { wordWrap = true, normal = { textColor = Color.gray } };
    }
}
