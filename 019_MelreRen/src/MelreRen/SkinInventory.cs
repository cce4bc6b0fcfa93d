using System;

namespace MelreRen
{
    [Serializable]
    public class SkinInventory
    {
        /// <summary>
        /// Appliers call this with Outfit from Start to get the skin to show.
        /// </summary>
        public SkinItem GetCurrentSkin(SkinCategory category)
        {
            return null;
        }

        public void EquipSkin(SkinCategory category, SkinItem item)
        {
        }

        public bool HasSkinEquipped(GItem item)
        {
            return false;
        }
    }
}
