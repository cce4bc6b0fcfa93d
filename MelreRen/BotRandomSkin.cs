/*
 * Equips a bot with one randomly picked skin per category when it wakes, writing into the
 * inventory of the SkinProvider on this GameObject.
 */
using UnityEngine;
using MelreRen;

[AddComponentMenu("MelreRen/Skin System/Bot Random Skin")]
public class BotRandomSkin : MonoBehaviour
{
    [System.Serializable]
    public class SkinList
    {
        public SkinItem[] Skins;
    }

    [SerializeField, EnumNamedArray(typeof(SkinCategory))]
    public SkinList[] m_skinToUnlock;

    private void Awake()
    {
        SkinInventory skins = GetComponent<SkinProvider>().EquippedSkin;
        // Entry i fills category i; Random.Range excludes its integer maximum.
        for (int i = 0; i < m_skinToUnlock.Length; i++)
            skins.EquipSkin((SkinCategory)i, m_skinToUnlock[i].Skins[Random.Range(0, m_skinToUnlock[i].Skins.Length)]);
    }
}
