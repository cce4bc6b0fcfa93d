// Stand-in for Unity's Debug and LogType: each log raises Application.logMessageReceived and is printed to the console.
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        /// <summary>
        /// context is ignored here and below; Unity uses it only to link the entry to an object in
        /// the Editor.
        /// </summary>
        public static void Log(object message, Object context = null) => Emit(LogType.Log, message);
        public static void LogWarning(object message, Object context = null) => Emit(LogType.Warning, message);
        public static void LogError(object message, Object context = null) => Emit(LogType.Error, message);
        public static void LogAssertion(object message, Object context = null) => Emit(LogType.Assert, message);
        public static void LogFormat(string format, params object[] args) => Emit(LogType.Log, string.Format(format, args));
        public static void LogWarningFormat(string format, params object[] args) => Emit(LogType.Warning, string.Format(format, args));
        public static void LogErrorFormat(string format, params object[] args) => Emit(LogType.Error, string.Format(format, args));

        public static void LogException(Exception exception, Object context = null) =>
            Emit(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");

        static void Emit(LogType type, object message, string stackTrace = null)
        {
            string text = message?.ToString() ?? "Null";
            // The stack text is .NET's StackTrace, formatted unlike Unity's.
            stackTrace ??= new StackTrace(2, false).ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text + (type == LogType.Exception && stackTrace != "" ? Environment.NewLine + stackTrace : ""));
            Application.RaiseLog(text, stackTrace, type);
        }
    }
}
