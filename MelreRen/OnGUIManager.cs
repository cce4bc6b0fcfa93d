using System.Collections.Generic;
using UnityEngine;

namespace MelreRen
{
    /// <summary>
    /// Owns the one OnGUI pass. ShouldShow is polled again only after NotifyChange, and the handlers
    /// found showing are drawn in registration order.
    /// </summary>
    public class OnGUIManager : MonoBehaviour
    {
        private static OnGUIManager s_instance;

        private readonly List<IOnGUIHandler> m_handlers = new List<IOnGUIHandler>();

        private readonly List<IOnGUIHandler> m_shownHandlers = new List<IOnGUIHandler>();

        private bool m_changed = true;

        /// <summary>
        /// Created on first use, as its first user is an AfterSceneLoad hook.
        /// </summary>
        public static OnGUIManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    var gameObject = new GameObject(nameof(OnGUIManager));
                    DontDestroyOnLoad(gameObject);
                    s_instance = gameObject.AddComponent<OnGUIManager>();
                }
                return s_instance;
            }
        }

        public void RegisterOnGUIHandler(IOnGUIHandler handler)
        {
            m_handlers.Add(handler);
            m_changed = true;
        }

        public static void NotifyChange()
        {
            if (s_instance != null)
                s_instance.m_changed = true;
        }

        private void OnGUI()
        {
            if (m_changed)
            {
                m_changed = false;
                m_shownHandlers.Clear();
                foreach (var handler in m_handlers)
                    if (handler.ShouldShow())
                        m_shownHandlers.Add(handler);
            }
            foreach (var handler in m_shownHandlers)
                handler.OnGUINoAlloc();
        }
    }
}
