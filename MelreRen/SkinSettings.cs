/*
 * Holds the fallback skin for each category, indexed by SkinCategory value.
 */
using UnityEngine;

namespace MelreRen
{
    public class SkinSettings : ScriptableObjectSingleton<SkinSettings>
    {
        [EnumNamedArray(typeof(SkinCategory))]
        public SkinItem[] DefaultSkins;
    }
}
