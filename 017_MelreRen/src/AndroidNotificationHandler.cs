using System;
using UnityEngine;
using Unity.Notifications.Android;

namespace MelreRen
{
    /// <summary>
    /// Android handler; m_channel holds the notification channel, which Android requires before a
    /// notification can be posted.
    /// </summary>
    internal class AndroidNotificationHandler : INotificationHandler
    {
        private AndroidNotificationChannel m_channel;

        public void Init()
        {
        }

        public string ScheduleNotification(DateTime sendTime, NotificationSendData data)
        {
            // Returns null, so callers get no notification ID from this handler.
            return null;
        }

        public void RequestAuthorization(Action<bool> callback)
        {
        }

        public void CancelSingleNotification(string id)
        {
        }

        public void CancelAllNotification()
        {
        }
    }
}
