/*
 * Gives each character a skin inventory: a player provider shares the saved player inventory, any
 * other gets a fresh one, and change subscriptions go straight to that inventory's equip event.
 */
using UnityEngine;

namespace MelreRen
{
    [AddComponentMenu("MelreRen/Skin System/Skin Provider"), ExecutionOrder(-1)]
    public class SkinProvider : MonoBehaviour
    {
        [SerializeField]
        private bool m_isPlayerSkin;

        /// <summary>
        /// Appliers read this in their Start, so it must be assigned by then.
        /// </summary>
        public SkinInventory EquippedSkin { get; set; }

        public event System.Action<SkinCategory, SkinItem> OnSkinChanged
        {
            add => EquippedSkin.OnSkinEquipped += value;
            remove => EquippedSkin.OnSkinEquipped -= value;
        }

        public void Awake()
        {
            // Player providers rely on SkinManager.Instance, which is set before the first scene
            // loads.
            EquippedSkin = m_isPlayerSkin ? SkinManager.Instance.SkinSystemSaveData.PlayerSkins : new SkinInventory();
        }

        public SkinItem GetCurrentSkin(SkinCategory category)
        {
            return EquippedSkin.GetCurrentSkin(category);
        }
    }
}
