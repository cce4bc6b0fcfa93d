/*
 * Captures Unity log messages into a newest-first list capped at MAX_LOGS entries, with
 * per-category counters that track only the entries still held. Init subscribes to
 * Application.logMessageReceived before the first scene, so early messages are caught. LateInit
 * then applies the saved flags, which may stop capture. The flags are stored as DebugManager tags
 * and changed through UpdateKeepLog and UpdateShowLogOverlay. The debug menu and the overlay read
 * the list and counters directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

namespace MelreRen
{
    internal class IngameLog
    {
        internal const int MAX_LOGS = 30;

        internal static bool KeepLogs;
        internal static bool ShowOverlay;
        
        internal static LinkedList<LogEntry> s_collectedLogs;
        internal static int WarningCount, ErrorCount, InfoCount;

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        private static void Init()
        {
            s_collectedLogs = new LinkedList<LogEntry>();
            WarningCount=0;
            ErrorCount=0;
            InfoCount=0;
            Application.logMessageReceived += ApplicationOnLogMessageReceived;
        }
        
        /// <summary>
        /// Runs after the first scene load and applies the saved flags, kept as debug tags; with
        /// KeepLogs false this unsubscribes the handler Init added, so capture stops from here on.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
        private static void LateInit()
        {
            UpdateKeepLog((bool)DebugManager.Instance.GetTagOrDefault(nameof(KeepLogs), false));
            UpdateShowLogOverlay((bool)DebugManager.Instance.GetTagOrDefault(nameof(ShowOverlay), false));
        }

        private static void ApplicationOnLogMessageReceived(string logString, string stacktrace, LogType type)
        {
            switch (type)
            {
                case LogType.Error:
                case LogType.Exception:
                    ErrorCount++;
                    break;
                case LogType.Warning:
                    WarningCount++;
                    break;
                default:
                    InfoCount++;
                    break;
            }
            
            // Newest entries go to the front, so the tail is always the oldest and the menu lists
            // recent messages first.
            s_collectedLogs.AddFirst(new LogEntry { logString = logString, stacktrace = stacktrace, type = type });

            // One entry is evicted per message once full: with 30 held, a 31st arrival makes Count
            // 31, so the oldest is removed and its own category counter decremented, keeping the
            // counters equal to what the list holds.
            if (s_collectedLogs.Count > MAX_LOGS)
            {
                var oldLogEntry = s_collectedLogs.Last.Value;
                switch (oldLogEntry.type)
                {
                    case LogType.Error:
                    case LogType.Exception:
                        ErrorCount--;
                        break;
                    case LogType.Warning:
                        WarningCount--;
                        break;
                    default:
                        InfoCount--;
                        break;
                }
                s_collectedLogs.RemoveLast();
            }
        }

        internal static void UpdateKeepLog(bool newValue)
        {
            KeepLogs = newValue;
            DebugManager.Instance.DebugManagerTag[nameof(KeepLogs)] = newValue;
            // Removing first and adding back only when enabled keeps at most one subscription from
            // this class, because removing a handler that is not subscribed does nothing; repeated
            // calls cannot double-count messages.
            Application.logMessageReceived -= ApplicationOnLogMessageReceived;
            if (KeepLogs)
            {
                Application.logMessageReceived += ApplicationOnLogMessageReceived;
            }
        }

        internal static void UpdateShowLogOverlay(bool newValue)
        {
            // Unchanged values return early, so the tag is not rewritten and OnGUIManager is not
            // notified; at startup, a saved false leaves this a no-op.
            if (ShowOverlay == newValue) return;
            ShowOverlay = newValue;
            DebugManager.Instance.DebugManagerTag[nameof(ShowOverlay)] = newValue;
            OnGUIManager.NotifyChange();
        }
    }
}
