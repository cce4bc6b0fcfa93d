/*
 * Persisted record of whether authorisation was asked; NotificationManager sets HasAlreadyAsked
 * after any authorisation answer, then saves it.
 */
using System;
using UnityEngine;

namespace MelreRen
{
    [Serializable]
    public class NotificationSaveData
    {
        public bool HasAlreadyAsked;

        internal static NotificationSaveData Load()
        {
            return YSRVSaveSystem.LoadOrCreate("YSRV_Notification.sav", new NotificationSaveData());
        }
    }
}
