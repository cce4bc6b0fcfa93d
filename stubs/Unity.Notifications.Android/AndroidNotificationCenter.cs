// Stand-in for Unity's Android mobile notifications: keeps registered channels and scheduled notifications by id; posts nothing; a permission request is allowed on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Unity.Notifications.Android
{
    /// <summary>
    /// Only Default; the package's Importance also has None, Low and High.
    /// </summary>
    public enum Importance { Default }

    /// <summary>
    /// The package also has NotRequested, Denied and other states; here a request only pends, then
    /// is allowed.
    /// </summary>
    public enum PermissionStatus { RequestPending, Allowed }

    public struct AndroidNotificationChannel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Importance Importance { get; set; }
    }

    public struct AndroidNotification
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public DateTime FireTime { get; set; }
        public string SmallIcon { get; set; }
        public string LargeIcon { get; set; }
    }

    public static class AndroidNotificationCenter
    {
        static readonly Dictionary<string, AndroidNotificationChannel> channels = new Dictionary<string, AndroidNotificationChannel>();
        static readonly Dictionary<int, AndroidNotification> scheduled = new Dictionary<int, AndroidNotification>();
        static int lastId;

        public static IReadOnlyDictionary<int, AndroidNotification> ScheduledNotifications => scheduled;

        static AndroidNotificationCenter() => StandInEngine.Resetting += () =>
        {
            channels.Clear();
            scheduled.Clear();
        };

        public static void RegisterNotificationChannel(AndroidNotificationChannel channel) => channels[channel.Id] = channel;

        public static int SendNotification(AndroidNotification notification, string channelId)
        {
            if (channelId == null || !channels.ContainsKey(channelId))
                throw new ArgumentException("Notification channel '" + channelId + "' is not registered.");
            scheduled[++lastId] = notification;
            return lastId;
        }

        public static void CancelNotification(int id) => scheduled.Remove(id);

        public static void CancelAllNotifications() => scheduled.Clear();
    }

    public class PermissionRequest
    {
        public PermissionRequest()
        {
            Status = PermissionStatus.RequestPending;
            StandInEngine.Frame += Answer;
        }

        public PermissionStatus Status { get; private set; }

        void Answer()
        {
            StandInEngine.Frame -= Answer;
            Status = PermissionStatus.Allowed;
        }
    }
}
