/*
 * Settings asset holding the inspector-filled list of view prefabs; UIViewPrefabs returns the list
 * itself, not a copy.
 */
using UnityEngine;

using System.Collections.Generic;

namespace MelreRen
{
    public class UIFrameworkSettings : ScriptableObjectSingleton<UIFrameworkSettings>
    {
        
        [SerializeField]
        private List<UIView>    m_uiViewPrefabs;

        public List<UIView> UIViewPrefabs => m_uiViewPrefabs;
    }
}
