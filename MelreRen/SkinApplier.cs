/*
 * Keeps a renderer's material or a spawned prefab in step with the equipped Outfit skin. The
 * abstract base finds a SkinProvider in Start and applies the current Outfit skin once. It then
 * passes each Outfit change from the provider's OnSkinChanged event to the subclass until it is
 * destroyed.
 */
using UnityEngine;

namespace MelreRen
{
    public abstract class SkinApplier : MonoBehaviour
    {
        [SerializeField]
        private SkinProvider m_skinProvider;

        private void Start()
        {
            // Searches the serialized field, then this GameObject, then the hierarchy root; if
            // none is found, the component destroys itself without subscribing.
            if (m_skinProvider == null)
            {
                m_skinProvider = GetComponent<SkinProvider>();
                if (m_skinProvider == null)
                {
                    m_skinProvider = transform.root.GetComponent<SkinProvider>();
                    if (m_skinProvider == null)
                    {
                        Debug.LogError($"[Meldato.Skin.Applier] {GetType().Name} requires a SkinProvider.", this);
                        Destroy(this);
                        return;
                    }
                }
            }
            m_skinProvider.OnSkinChanged += OnSkinChanged;
            // The skin is applied here because the event reports only later changes; an unequipped
            // Outfit gives the default skin.
            OnSkinUpdate(m_skinProvider.EquippedSkin.GetCurrentSkin(SkinCategory.Outfit));
        }

        private void OnSkinChanged(SkinCategory category, SkinItem item)
        {
            if(category == SkinCategory.Outfit)
                OnSkinUpdate(item);
        }

        public abstract void OnSkinUpdate(SkinItem item);

        private void OnDestroy()
        {
            if (m_skinProvider != null)
                m_skinProvider.OnSkinChanged -= OnSkinChanged;
        }
    }

    [AddComponentMenu("MelreRen/Skin System/Skin Material Applier")]
    public class SkinMaterialApplier : SkinApplier
    {
        [SerializeField]
        private Renderer m_renderer;

        public override void OnSkinUpdate(SkinItem item)
        {
            // A prefab-only skin keeps the renderer's material.
            if (item.Material != null)
                m_renderer.material = item.Material;
        }
    }

    [AddComponentMenu("MelreRen/Skin System/Skin Prefab Applier")]
    public class SkinPrefabApplier : SkinApplier
    {
        [SerializeField]
        private Transform m_prefabSpawnParent;

        private GameObject m_lastPrefabInstance;

        public override void OnSkinUpdate(SkinItem item)
        {
            if(m_lastPrefabInstance != null)
            {
                // Removing the previous instance first keeps at most one skin prefab under the
                // parent.
                Destroy(m_lastPrefabInstance);
            }
            if(item.Prefab != null)
            {
                // Passing false keeps the prefab's local position relative to the spawn parent.
                m_lastPrefabInstance = Instantiate(item.Prefab, m_prefabSpawnParent, false);
            }
            return;
        }
    }
}
