/*
 * Wraps Unity's Android notification centre behind INotificationHandler. Init creates and
 * registers one channel, and ScheduleNotification posts every notification to it, so Init must run
 * before anything is scheduled. Each notification id is an integer turned into text, and
 * CancelSingleNotification turns it back. The permission answer is awaited by polling in a
 * coroutine on the host.
 */
using System;
using System.Collections;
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

        /// <summary>
        /// The handler is not a MonoBehaviour, so the permission request is awaited on this host.
        /// </summary>
        private readonly MonoBehaviour m_coroutineHost;

        public AndroidNotificationHandler(MonoBehaviour coroutineHost)
        {
            m_coroutineHost = coroutineHost;
        }

        public void Init()
        {
            m_channel = new AndroidNotificationChannel
            {
                Id = "default",
                Name = "Notifications",
                Importance = Importance.Default,
                Description = "Game notifications",
            };
            AndroidNotificationCenter.RegisterNotificationChannel(m_channel);
        }

        public string ScheduleNotification(DateTime sendTime, NotificationSendData data)
        {
            AndroidNotification notification = new AndroidNotification
            {
                Title = data.title,
                Text = data.text,
                FireTime = sendTime,
                SmallIcon = data.smallIcon,
                LargeIcon = data.largeIcon,
            };
            // SendNotification returns an int id. Callers keep its string form and pass it back to
            // CancelSingleNotification.
            return AndroidNotificationCenter.SendNotification(notification, m_channel.Id).ToString();
        }

        public void RequestAuthorization(Action<bool> callback)
        {
            m_coroutineHost.StartCoroutine(RequestAuthorizationRoutine(callback));
        }

        private IEnumerator RequestAuthorizationRoutine(Action<bool> callback)
        {
            PermissionRequest request = new PermissionRequest();
            // Yielding null checks once per frame until the status leaves RequestPending. The
            // callback then gets true only for Allowed, so any other final status reports false.
            while (request.Status == PermissionStatus.RequestPending)
                yield return null;
            callback?.Invoke(request.Status == PermissionStatus.Allowed);
        }

        public void CancelSingleNotification(string id)
        {
            // int.Parse throws on null or non-numeric text, so the id must be a string produced by
            // ScheduleNotification.
            AndroidNotificationCenter.CancelNotification(int.Parse(id));
        }

        public void CancelAllNotification()
        {
            AndroidNotificationCenter.CancelAllNotifications();
        }
    }
}
