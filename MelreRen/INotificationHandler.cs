/*
 * Implemented per platform; NotificationManager calls Init from its Awake, then forwards each
 * request and its authorisation answer here.
 */
using System;

namespace MelreRen
{
    public interface INotificationHandler
    {
        void Init();

        /// <returns>The notification ID</returns>            
        string ScheduleNotification(DateTime sendTime, NotificationSendData data);

        void RequestAuthorization(Action<bool> callback);

        void CancelSingleNotification(string id);

        void CancelAllNotification();
    }
}
