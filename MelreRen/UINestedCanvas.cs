/*
 * Switches this GameObject's Canvas and GraphicRaycaster on when its view starts showing and off
 * once it is fully hidden, each direction behind its own inspector flag.
 */
using MelreRen;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace MelreRen
{
    [RequireComponent(typeof(Canvas), typeof(GraphicRaycaster))]
    [AddComponentMenu("MelreRen/UIBehaviours/UI Nested Canvas")]
    public class UINestedCanvas : UIBehaviour
    {
        [Header("Nested Canvas")]
        [SerializeField]
        private bool            m_enableCanvasOnShow    = true;
                                            
        [SerializeField]
        private bool            m_disableCanvasOnHide   = true;

        private Canvas           m_canvas                = null;
        private GraphicRaycaster m_graphicRaycaster      = null;

        protected void Awake()
        {
            m_canvas            = GetComponent<Canvas>();
            m_graphicRaycaster  = GetComponent<GraphicRaycaster>();
        }

        public override void OnShow()
        {
            if(m_enableCanvasOnShow)
            {
                // Components are re-fetched if null because OnShow can run before this Awake, for
                // example through Reset calling OnEnable in the editor.
                if (m_graphicRaycaster == null )
                    m_graphicRaycaster = GetComponent<GraphicRaycaster>();

                if (m_canvas == null)
                    m_canvas = GetComponent<Canvas>();

                m_graphicRaycaster.enabled  = true;
                m_canvas.enabled            = true;
            }
        }

        // Called when the view is hidden (can be overriden)
        public override void OnHidden()
        {
            // Disabling waits for OnHidden rather than OnHiding, so the canvas keeps drawing and
            // taking raycasts throughout a hide transition.
            if (m_disableCanvasOnHide)
            {
                if (m_graphicRaycaster == null)
                    m_graphicRaycaster = GetComponent<GraphicRaycaster>();

                if (m_canvas == null)
                    m_canvas = GetComponent<Canvas>();

                m_graphicRaycaster.enabled  = false;
                m_canvas.enabled            = false;
            }
        }

        /// <summary>
        /// Editor Reset calls OnEnable to join the parent view and sync with its current state.
        /// </summary>
        private void Reset()
        {
            OnEnable();
        }
    }
}
