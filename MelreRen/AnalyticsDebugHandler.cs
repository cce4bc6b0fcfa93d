/*
 * Writes each design event to the Unity console, prefixed with "[Analytics]". It is registered
 * with the manager only while enabled.
 */
using UnityEngine;

namespace MelreRen
{
    [AddComponentMenu("Analytics/AnalyticsDebugHandler")]
    public class AnalyticsDebugHandler : MonoBehaviour, IAnalyticsHandler
    {
        private void OnEnable()
        {
            // Depends on Instance already being set, which the before-scene-load startup arranges.
            AnalyticManager.Instance.RegisterAnalyticsHandler(this);
        }

        private void OnDisable()
        {
            AnalyticManager.Instance.UnregisterAnalyticsHandler(this);
        }

        public void TrackDesignEvent(string eventName)
        {
            Debug.Log("[Analytics] " + eventName);
        }

        public void TrackDesignEvent(string eventName, float data)
        {
            Debug.Log("[Analytics] " + eventName + ": " + data);
        }
    }
}
