using UnityEngine;

namespace MelreRen
{
    [AddComponentMenu("Analytics/AnalyticsDebugHandler")]
    public class AnalyticsDebugHandler : MonoBehaviour, IAnalyticsHandler
    {
        /// <summary>
        /// Unity may call OnEnable many times over the component's life, each time matched by
        /// OnDisable.
        /// </summary>
        private void OnEnable()
        {

        }

        private void OnDisable()
        {

        }

        public void TrackDesignEvent(string eventName)
        {

        }

        public void TrackDesignEvent(string eventName, float data)
        {

        }
    }
}
