using UnityEngine;

namespace MelreRen
{
    /// <summary>
    /// The instance is made at each start before any scene hook, so RunOnStart can fill it;
    /// Initialized turns true once the save data is loaded.
    /// </summary>
    public partial class ItemSystem
    {
        public static ItemSystem Instance { get; private set; }

        public static bool Initialized => Instance != null && Instance.ItemSaveData != null;

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
        private static void CreateInstance()
        {
            Instance = new ItemSystem();
        }
    }
}
