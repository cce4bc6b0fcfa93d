using UnityEngine;

namespace MelreRen
{
    public class SkinManager
    {
        public static SkinManager Instance { get; private set; }

        public SkinSystemSaveData SkinSystemSaveData { get; private set; }

        /// <summary>
        /// Unity calls this on its own at startup, with no instance or scene object needed, after the
        /// first scene loads (player providers wake later). Equipping saves the player's skins.
        /// </summary>
        [RuntimeInitializeOnLoadMethod]
        private static void RunOnStart()
        {
            SkinSystemSaveData data = SkinSystemSaveData.Load();
            data.PlayerSkins.OnSkinEquipped += delegate { YSRVSaveSystem.Save(data); };
            Instance = new SkinManager { SkinSystemSaveData = data };
        }
    }
}
