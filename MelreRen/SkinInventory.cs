using System;
using System.Linq;

namespace MelreRen
{
    [Serializable]
    public class SkinInventory
    {
        private SkinItem[] m_skins = new SkinItem[Enum.GetValues(typeof(SkinCategory)).Length];

        [field: NonSerialized]
        public event Action<SkinCategory, SkinItem> OnSkinEquipped;

        /// <summary>
        /// Appliers call this with Outfit from Start to get the skin to show. A category never
        /// equipped (or whose saved skin is missing) gives SkinSettings' default.
        /// </summary>
        public SkinItem GetCurrentSkin(SkinCategory category)
        {
            SkinItem item = m_skins[(int)category];
            return item != null ? item : SkinSettings.Instance.DefaultSkins[(int)category];
        }

        public void EquipSkin(SkinCategory category, SkinItem item)
        {
            m_skins[(int)category] = item;
            OnSkinEquipped?.Invoke(category, item);
        }

        public bool HasSkinEquipped(GItem item)
        {
            return Enumerable.Range(0, m_skins.Length).Any(i => GetCurrentSkin((SkinCategory)i) == item);
        }
    }
}
