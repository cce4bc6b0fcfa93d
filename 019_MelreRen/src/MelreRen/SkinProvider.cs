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

        public event System.Action<SkinCategory, SkinItem> OnSkinChanged;

        public void Awake()
        {
        }

        public SkinItem GetCurrentSkin(SkinCategory category)
        {
            return null;
        }
    }
}
