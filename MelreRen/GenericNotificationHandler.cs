using System;
using UnityEngine;

namespace MelreRen
{
    /// <summary>
    /// Fallback for platforms without a notification service: every call does nothing, scheduling
    /// returns null and authorisation is answered false.
    /// </summary>
    internal class GenericNotificationHandler : INotificationHandler
    {
        public void Init()
        {
        }

        public string ScheduleNotification(DateTime sendTime, NotificationSendData data)
        {
            return null;
        }

        public void RequestAuthorization(Action<bool> callback)
        {
            callback?.Invoke(false);
        }

        public void CancelSingleNotification(string id)
        {
        }

        public void CancelAllNotification()
        {
        }
    }
}
