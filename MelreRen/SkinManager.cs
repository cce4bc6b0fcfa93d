using UnityEngine;

namespace MelreRen
{
    public class SkinManager
    {
        public static SkinManager Instance { get; private set; }

        public SkinSystemSaveData SkinSystemSaveData { get; private set; }

        /// <summary>
        /// Unity calls this on its own at startup, with no instance or scene object needed, before the
        /// first scene loads, so player providers placed in it find the skins when they wake.
        /// Equipping saves the player's skins.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        private static void RunOnStart()
        {
            SkinSystemSaveData data = SkinSystemSaveData.Load();
            data.PlayerSkins.OnSkinEquipped += delegate { YSRVSaveSystem.Save(data); };
            Instance = new SkinManager { SkinSystemSaveData = data };
        }
    }
}
