using System.Collections.Generic;
using UnityEngine;

namespace MelreRen
{
[ExecutionOrder]
[AddComponentMenu("Analytics/AnalyticManager")]
    public class AnalyticManager : MonoBehaviour
    {
        public AnalyticsSaveData AnalyticsSaveData { get; private set; }

        private List<IAnalyticsHandler> m_analyticsHandlers;
        
        private int m_lastSessionEndNumber;

        /// <summary>
        /// Unity calls this static method once at startup, after the first scene loads, with no
        /// instance needed.
        /// </summary>
        [RuntimeInitializeOnLoadMethod]
        private static void RunOnStart()
        {

        }

        private void Awake()
        {

        }

        /// <summary>
        /// Unity calls this once, just before the application quits.
        /// </summary>
        private void OnApplicationQuit()
        {

        }

        public void RegisterAnalyticsHandler(IAnalyticsHandler handler)
        {

        }

        public void UnregisterAnalyticsHandler(IAnalyticsHandler handler)
        {

        }

        private void OnSessionEnd()
        {

        }

        public void TrackDesignEvent(string eventName)
        {

        }

        /// <summary>
        /// Unity passes true when the app is paused or backgrounded and false when it resumes.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {

        }

        private void Update()
        {

        }

        public void TrackDesignEvent(string eventName, float data)
        {

        }

        private void OnSessionStart()
        {

        }
    }
}
