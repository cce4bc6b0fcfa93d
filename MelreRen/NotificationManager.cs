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

        public static NotificationManager Instance { get; private set; }

        /// <summary>
        /// BeforeSplashScreen runs this static hook before the first scene loads.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSplashScreen)]
        static void RunOnStart()
        {
            GameObject gameObject = new GameObject(nameof(NotificationManager));
            DontDestroyOnLoad(gameObject);
            Instance = gameObject.AddComponent<NotificationManager>();
        }

        private void Awake()
        {
            NotificationSaveData = NotificationSaveData.Load();
#if UNITY_ANDROID
            m_notificationHandler = new AndroidNotificationHandler(this);
#else
            m_notificationHandler = new GenericNotificationHandler();
#endif
            m_notificationHandler.Init();
        }

        public void RequestAuthorization(Action<bool> callback)
        {
            m_notificationHandler.RequestAuthorization(result =>
            {
                OnAuthorizationRequestResult(result);
                callback?.Invoke(result);
            });
        }

        private void OnAuthorizationRequestResult(bool result)
        {
            NotificationSaveData.HasAlreadyAsked = true;
            YSRVSaveSystem.Save(NotificationSaveData);
        }

        /// <returns>The notification ID</returns>
        public string ScheduleNotification(DateTime sendTime, NotificationSendData data)
        {
            return m_notificationHandler.ScheduleNotification(sendTime, data);
        }

        public void CancelSingleNotification(string id)
        {
            m_notificationHandler.CancelSingleNotification(id);
        }

        public void CancelAllNotification()
        {
            m_notificationHandler.CancelAllNotification();
        }
    }
}
