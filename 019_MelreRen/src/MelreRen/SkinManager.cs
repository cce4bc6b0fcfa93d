using UnityEngine;

namespace MelreRen
{
    public class SkinManager
    {
        public SkinSystemSaveData SkinSystemSaveData { get; private set; }

        /// <summary>
        /// Unity calls this on its own at startup, with no instance or scene object needed.
        /// </summary>
        [RuntimeInitializeOnLoadMethod]
        private static void RunOnStart()
        {
        }
    }
}
