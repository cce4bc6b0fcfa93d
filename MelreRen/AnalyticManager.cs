/*
 * Counts play sessions and accumulated unscaled play time, and forwards each design event to every
 * registered handler in registration order. A hook that runs before the first scene loads creates
 * a persistent object carrying the manager. Its Awake publishes the static Instance, loads the
 * saved counters and starts a session. Pausing or quitting ends the session, and
 * m_lastSessionEndNumber keeps the same session number from being reported as ended twice. A
 * resume after an end starts a new session.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelreRen
{
[ExecutionOrder]
[AddComponentMenu("Analytics/AnalyticManager")]
    public class AnalyticManager : MonoBehaviour
    {
        public static AnalyticManager Instance { get; private set; }

        public AnalyticsSaveData AnalyticsSaveData { get; private set; }

        private List<IAnalyticsHandler> m_analyticsHandlers;
        
        /// <summary>
        /// Session number whose end was last reported; it starts at 0, so with fresh data
        /// (SessionAmount 0, then 1 after Awake) the first end is never skipped.
        /// </summary>
        private int m_lastSessionEndNumber;

        /// <summary>
        /// Unity calls this static method once at startup, before the first scene loads, so the
        /// scene's handlers find the manager when they enable.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        private static void RunOnStart()
        {
            var gameObject = new GameObject(nameof(AnalyticManager));
            DontDestroyOnLoad(gameObject);
            gameObject.AddComponent<AnalyticManager>();
        }

        private void Awake()
        {
            Instance = this;
            // Data must load before OnSessionStart increments it, and the handler list must exist
            // before any event iterates it.
            AnalyticsSaveData = AnalyticsSaveData.Load();
            m_analyticsHandlers = new List<IAnalyticsHandler>();
            OnSessionStart();
        }

        private void OnApplicationQuit()
        {
            OnSessionEnd();
        }

        public void RegisterAnalyticsHandler(IAnalyticsHandler handler)
        {
            m_analyticsHandlers.Add(handler);
        }

        public void UnregisterAnalyticsHandler(IAnalyticsHandler handler)
        {
            m_analyticsHandlers.Remove(handler);
        }

        /// <summary>
        /// A pause followed by a quit ends the session once.
        /// </summary>
        private void OnSessionEnd()
        {
            // Example: pausing in session 3 sets this to 3 and sends the event; quitting later,
            // still in session 3, returns here.
            if (m_lastSessionEndNumber == AnalyticsSaveData.SessionAmount)
                return;
            m_lastSessionEndNumber = AnalyticsSaveData.SessionAmount;
            TrackDesignEvent("session_end", AnalyticsSaveData.TotalGameTime);
        }

        public void TrackDesignEvent(string eventName)
        {
            foreach (var handler in m_analyticsHandlers)
                handler.TrackDesignEvent(eventName);
        }

        private void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
                OnSessionEnd();
            // A resume starts a session only after one ended; the false sent at launch does not.
            else if (m_lastSessionEndNumber == AnalyticsSaveData.SessionAmount)
                OnSessionStart();
        }

        private void Update()
        {
            // Unscaled time keeps counting while timeScale is 0.
            AnalyticsSaveData.TotalGameTime += Time.unscaledDeltaTime;
        }

        public void TrackDesignEvent(string eventName, float data)
        {
            foreach (var handler in m_analyticsHandlers)
                handler.TrackDesignEvent(eventName, data);
        }

        private void OnSessionStart()
        {
            // Incremented first so the event carries the new number, e.g. 4 after three earlier
            // sessions.
            AnalyticsSaveData.SessionAmount++;
            TrackDesignEvent("session_start", AnalyticsSaveData.SessionAmount);
        }
    }
}
