/*
 * Draws the in-game log debug menu. At the top is a toolbar of setting toggles, category filter
 * toggles labelled with IngameLog's counters, and a clear button. Below it is a scroll view of the
 * captured entries, newest first. Styles and icons from IngameLogResources are built lazily on the
 * first draw. Setting changes go through IngameLog's update methods, while filters and scroll
 * position are per-instance state; each entry's expanded state lives on the shared LogEntry, so it
 * survives between frames.
 */
using System.Linq;
using UnityEngine;

namespace MelreRen
{
    internal class IngameLogDebugMenu : IDebugMenu
    {
        private static GUIStyle backgroundStyle;

        private GUIStyle m_logStyle;
        private GUIContent m_infoIcon, m_warningIcon, m_errorIcon;
        private Vector2 m_scrollPosition;

        /// <summary>
        /// Guards the one-time setup in OnDebugGUI; the filter flags start false as fields and are
        /// switched on there, so all categories show at first.
        /// </summary>
        private bool m_initialized;
        private bool m_showInfo;
        private bool m_showWarning;
        private bool m_showErrors;


        // Specify unique name for this menu
        public string GetUIName()
        {
            return "Ingame Log";
        }

        // Category is used for grouping on the overview menu
        public string[] GetUICategories()
        {
            return new[] {"Debugging"};
        }

        // Function where user should put all of the menu draw code
        public void OnDebugGUI()
        {
            if (!m_initialized)
            {
                var resources = IngameLogResources.Instance;
                m_logStyle = new GUIStyle
                {
                    richText = true,
                    stretchWidth = true,
                    wordWrap = true,
                    margin = new RectOffset(2, 2, 2, 2)
                };
                m_logStyle.normal.textColor = Color.white;

                m_infoIcon = new GUIContent(resources.InfoIcon);
                m_warningIcon = new GUIContent(resources.WarningIcon);
                m_errorIcon = new GUIContent(resources.ErrorIcon);
                m_initialized = true;
                m_showInfo = m_showWarning = m_showErrors = true;
            }

            var style = new GUIStyle
            {
                stretchWidth = false,
                normal = {textColor = Color.white}
            };

            GUILayout.BeginHorizontal();
            {
                var updateKeepLog = GUILayout.Toggle(IngameLog.KeepLogs, "Keep logs", MelreRenGlobals.DebugButtonStyle);
                // Calling the update only on an actual change avoids rewriting the tag and
                // re-subscribing the log handler on every GUI pass.
                if (updateKeepLog != IngameLog.KeepLogs)
                {
                    IngameLog.UpdateKeepLog(updateKeepLog);
                }

                var updateShowLogOverlay = GUILayout.Toggle(IngameLog.ShowOverlay, "Show log overlay",
                    MelreRenGlobals.DebugButtonStyle);
                if (updateShowLogOverlay != IngameLog.ShowOverlay)
                {
                    IngameLog.UpdateShowLogOverlay(updateShowLogOverlay);
                }


                // These filters only affect drawing; the counts shown are for retained entries, so
                // together they add up to the list length, at most 30.
                m_showInfo = GUILayout.Toggle(m_showInfo, $"Info: {IngameLog.InfoCount}",
                    MelreRenGlobals.DebugButtonStyle);
                m_showWarning = GUILayout.Toggle(m_showWarning, $"Warnings: {IngameLog.WarningCount}",
                    MelreRenGlobals.DebugButtonStyle);
                m_showErrors = GUILayout.Toggle(m_showErrors, $"Errors: {IngameLog.ErrorCount}",
                    MelreRenGlobals.DebugButtonStyle);
                if (GUILayout.Button("Clear logs", MelreRenGlobals.DebugButtonStyle))
                {
                    // The list and counters are reset together so the counters keep matching the
                    // list; capture itself keeps running.
                    IngameLog.s_collectedLogs.Clear();
                    IngameLog.InfoCount = IngameLog.WarningCount = IngameLog.ErrorCount = 0;
                }
            }
            GUILayout.EndHorizontal();


            // Drawing works on a snapshot copy, because a message logged while drawing runs the
            // capture handler, which would otherwise change the LinkedList mid-enumeration; the
            // copy holds the same entry objects, so toggling isOpen still sticks.
            var logEntries = IngameLog.s_collectedLogs.ToList();

            // Fixed to the screen width, with the vertical scrollbar always shown and the
            // horizontal one only when needed.
            m_scrollPosition = GUILayout.BeginScrollView(m_scrollPosition, false, true, GUILayout.Width(Screen.width));
            // Saved so the tint applied per entry can be restored after the loop instead of
            // leaking into later GUI.
            var previousBackgroundColor = GUI.backgroundColor;
            for (var index = 0; index < logEntries.Count; index++)
            {
                var logEntry = logEntries[index];
                // Hidden categories are skipped only here; their entries stay in the list and in
                // the counts.
                if (!m_showInfo && logEntry.type == LogType.Log) continue;
                if (!m_showWarning && logEntry.type == LogType.Warning) continue;
                if (!m_showErrors && (logEntry.type == LogType.Error || logEntry.type == LogType.Exception)) continue;

                // The minimum width shrinks by twice the horizontal scroll offset, for example
                // 1920 − 2 × 15 = 1890 when scrolled 15 pixels.
                GUILayout.BeginVertical(GUILayout.MinWidth(Screen.width - 2 * m_scrollPosition.x),
                    GUILayout.ExpandWidth(true));
                {
                    // Collapsed entries draw on gray, expanded ones on white.
                    GUI.backgroundColor = logEntry.isOpen ? Color.white : Color.gray;
                    GUILayout.BeginHorizontal(MelreRenGlobals.DebugBoxStyle);
                    GUILayout.Space(10);
                    {
                        GUILayout.Label(GetIconForLogType(logEntry.type), MelreRenGlobals.DebugContainerIconStyle,
                            GUILayout.Width(30), GUILayout.Height(20));
                        GUILayout.Label(logEntry.logString, m_logStyle);
                        if (GUILayout.Button("Toggle stack trace", MelreRenGlobals.DebugButtonStyle))
                        {
                            // Flipping isOpen on the shared entry keeps the state across frames,
                            // and the check below shows the stack trace in this same pass.
                            logEntry.isOpen = !logEntry.isOpen;
                        }
                    }
                    GUILayout.EndHorizontal();

                    if (logEntry.isOpen)
                    {
                        GUI.backgroundColor = Color.white;
                        GUILayout.BeginHorizontal(MelreRenGlobals.DebugInnerBoxStyle);
                        {
                            GUILayout.Space(30);
                            GUILayout.Label(logEntry.stacktrace, MelreRenGlobals.DebugKeyStyle);
                        }
                        GUILayout.EndHorizontal();
                    }
                }
                GUILayout.EndVertical();
            }

            GUI.backgroundColor = previousBackgroundColor;
            GUILayout.EndScrollView();
        }

        /// <summary>
        /// Log maps to the info icon and Warning to the warning icon; every other type, including
        /// Error and Exception, gets the error icon.
        /// </summary>
        private GUIContent GetIconForLogType(LogType type)
        {
            switch (type)
            {
                case LogType.Log:
                    return m_infoIcon;
                case LogType.Warning:
                    return m_warningIcon;
                default:
                    return m_errorIcon;
            }
        }

        // A bool wether or not this menu should be drawn
        public bool IsMenuUsable() => Application.isPlaying;
    }
}
