/*
 * Holds the player's skin inventory for saving; Load gives YSRVSaveSystem.LoadOrCreate a default
 * with a fresh, empty inventory.
 */
using System;

namespace MelreRen
{
    [Serializable]
    public class SkinSystemSaveData
    {
        public SkinInventory PlayerSkins;

        internal static SkinSystemSaveData Load()
        {
            return YSRVSaveSystem.LoadOrCreate("YSRV_SkinSystem.sav", new SkinSystemSaveData { PlayerSkins = new SkinInventory() });
        }
    }
}
