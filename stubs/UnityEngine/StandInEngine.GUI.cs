// Stand-in engine host API, UI part: queue IMGUI clicks and typing for the next OnGUI pass, read the last pass, tap a Button.
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class StandInEngine
    {
        public static void ClickGUI(string text) => GUI.s_pendingClicks.Add(text);
        public static void TypeGUI(string text, int fieldIndex = 0) => GUI.s_pendingTyping[fieldIndex] = text;
        public static IReadOnlyList<string> LastGUI => GUI.s_last;

        public static void Tap(UI.Button button)
        {
            if (button && button.interactable && button.isActiveAndEnabled) button.onClick.Invoke();
        }
    }
}
