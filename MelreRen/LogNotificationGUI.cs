/*
 * Small on-screen overlay registered with OnGUIManager after the first scene load and shown only
 * while IngameLog.ShowOverlay is on. It draws the error and warning counts next to their icons.
 */
using UnityEngine;

namespace MelreRen
{   
    public class LogNotificationGUI : IOnGUIHandler
    {
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
        private static void RunOnStart()
        {
            OnGUIManager.Instance.RegisterOnGUIHandler(new LogNotificationGUI());
        }

        public bool ShouldShow() => IngameLog.ShowOverlay;

        public void OnGUINoAlloc()
        {
            GUILayout.BeginVertical();
            {
                // Each row appears only when its counter is nonzero, so with no retained errors or
                // warnings the overlay draws an empty column.
                if (IngameLog.ErrorCount != 0)
                {
                    GUILayout.BeginHorizontal();
                    {
                        GUILayout.Label(IngameLogResources.Instance.ErrorIcon);
                        GUILayout.Label("Errors: " + IngameLog.ErrorCount);
                    }
                    GUILayout.EndHorizontal();
                }
                if (IngameLog.WarningCount != 0)
                {
                    GUILayout.BeginHorizontal();
                    {
                        GUILayout.Label(IngameLogResources.Instance.WarningIcon);
                        GUILayout.Label("Warnings: " + IngameLog.WarningCount);
                    }
                    GUILayout.EndHorizontal();
                }
            }
            GUILayout.EndVertical();
        }
    }
}
