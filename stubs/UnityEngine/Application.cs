// Stand-in for Unity's Application, NetworkReachability and SystemLanguage: an Android player whose state the host may set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { English, French, German }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static readonly List<string> OpenedURLs = new List<string>();

        static Application() => Reset();

        public static string persistentDataPath { get; internal set; } = "";
        public static bool isPlaying => true;
        /// <summary>
        /// Settable here, like systemLanguage and identifier; Unity makes all three read-only.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; }
        public static SystemLanguage systemLanguage { get; set; }
        public static string identifier { get; set; }

        /// <summary>
        /// Only records the URL; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => OpenedURLs.Add(url);

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            foreach (LogCallback handler in logMessageReceived?.GetInvocationList() ?? Array.Empty<Delegate>())
            {
                try { handler(condition, stackTrace, type); }
                catch (Exception e) { Console.WriteLine("Exception in a log handler: " + e); }
            }
        }

        internal static void Reset()
        {
            logMessageReceived = null;
            OpenedURLs.Clear();
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            systemLanguage = SystemLanguage.English;
            identifier = "com.standin.melreren";
        }
    }
}
