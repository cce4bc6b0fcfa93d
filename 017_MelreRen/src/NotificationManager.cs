using System;
using UnityEngine;

namespace MelreRen
{
    /// <summary>
    /// Order -1 runs this Awake before components at the default order, so their Awake can already
    /// use the manager.
    /// </summary>
    [DefaultExecutionOrder(-1)]
    public class NotificationManager : MonoBehaviour
    {
        public NotificationSaveData NotificationSaveData { get; private set; }

        /// <summary>
        /// Throws NullReferenceException while NotificationSaveData is still null.
        /// </summary>
        public bool HasAlreadyAskedAuthorization => NotificationSaveData.HasAlreadyAsked;

        private INotificationHandler m_notificationHandler;

        /// <summary>
        /// BeforeSplashScreen runs this static hook before the first scene loads.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSplashScreen)]
        static void RunOnStart()
        {
        }

        private void Awake()
        {
        }

        public void RequestAuthorization(Action<bool> callback)
        {
        }

        private void OnAuthorizationRequestResult(bool result)
        {
        }

        /// <returns>The notification ID</returns>
        public string ScheduleNotification(DateTime sendTime, NotificationSendData data)
        {
            return null;
        }

        public void CancelSingleNotification(string id)
        {
        }

        public void CancelAllNotification()
        {
        }
    }
}
