/*
 * Holds the three icon textures assigned in serialized fields and exposes them read-only through
 * the singleton Instance, for the debug menu and the log overlay.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using MelreRen;
using Object = UnityEngine.Object;

namespace MelreRen
{
    public class IngameLogResources : ScriptableObjectSingleton<IngameLogResources>
    {
        [SerializeField] private Texture2D m_infoIcon;
        [SerializeField] private Texture2D m_warningIcon;
        [SerializeField] private Texture2D m_errorIcon;
        
        public Texture2D InfoIcon => m_infoIcon;
        public Texture2D WarningIcon => m_warningIcon;
        public Texture2D ErrorIcon => m_errorIcon;
    }
}
