/*
 * One captured log message, plus whether its stack trace is expanded.
 */
using UnityEngine;

namespace MelreRen
{
    internal class LogEntry
    {
        public string logString;
        public string stacktrace;
        public LogType type;
        public bool isOpen;
    }
}
