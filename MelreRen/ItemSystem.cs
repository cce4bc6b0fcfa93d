using UnityEngine;

namespace MelreRen
{
    // The instance is made at each start before any scene hook, so RunOnStart can fill it;
    // Initialized turns true once the save data is loaded. The inventory is also written when the
    // application pauses or quits.
    public partial class ItemSystem
    {
        public static ItemSystem Instance { get; private set; }

        public static bool Initialized => Instance != null && Instance.ItemSaveData != null;

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
        private static void CreateInstance()
        {
            Instance = new ItemSystem();
            Object.DontDestroyOnLoad(new GameObject(nameof(ItemSystem), typeof(Saver)));
        }

        // Written with ES3 under the key ItemSystemSaveData.Load reads.
        internal static void Save()
        {
            if (Initialized)
                ES3.Save("Inventory", Instance.ItemSaveData);
        }

        private class Saver : MonoBehaviour
        {
            private void OnApplicationPause(bool pauseStatus)
            {
                if (pauseStatus)
                    OnApplicationQuit();
            }

            private void OnApplicationQuit()
            {
                Save();
            }
        }
    }
}
