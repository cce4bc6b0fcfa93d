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

    /// <summary>
    /// One skin list per SkinCategory, indexed by that enum's value, set in the inspector.
    /// </summary>
    [SerializeField, EnumNamedArray(typeof(SkinCategory))]
    public SkinList[] m_skinToUnlock;

    private void Awake()
    {
    }
}
