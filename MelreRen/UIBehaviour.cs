using UnityEngine;
using UnityEngine.UI;

namespace MelreRen
{
    /// <summary>
    /// Base for components that react to their parent UIView showing and hiding; the view forwards
    /// its transitions through the internal OnUIView methods.
    /// </summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        private enum UIBehaviourState
        {
            NONE,
            SHOWING,
            SHOWN,
            HIDING,
            HIDDEN
        }

        private UIView                  m_uiView;
        /// <summary>
        /// Showing and hiding are recorded apart from shown and hidden, so each of OnShow,
        /// OnFullyShown, OnHiding and OnHidden runs once per transition.
        /// </summary>
        private UIBehaviourState        m_lastKnowState;            // Using this, we can call onShow/onHidden only when necessary (for example, if the Gameobject is currently disable, and the UIView is fully hidden ; without this, we'isll get OnHidden undesired call)

        public UIView UIView { get => m_uiView; internal set => m_uiView = value; }

        /// <summary>
        /// Used by the animation players as the priority of their sequences.
        /// </summary>
        public int Priority { get; set; }

        protected void Awake()
        {
            JoinUIView();
        }

        /// <summary>
        /// Joins the nearest parent view, so behaviours created after their view woke get its
        /// callbacks too; subclasses that hide Awake still join from OnEnable.
        /// </summary>
        private void JoinUIView()
        {
            if (m_uiView == null && (m_uiView = GetComponentInParent<UIView>(true)) != null)
                m_uiView.RegisterChildUIBehaviour(this);
        }

        protected virtual void OnEnable()
        {
            JoinUIView();
            // Check parent state => Prevent visibility update if the GameObject is not 100% visible (prevent a call to OnHide, while the request is called on a disable gameoject)
            if (m_uiView != null)
            {
                // A view state only counts if it was reached within the last frame, so a component
                // enabled long after a transition does not replay stale callbacks.
                if (m_uiView.ProgressPerState(UIView.State.SHOWN) >= 1f
                    && Time.frameCount - m_uiView.LastTimeFullyShown <= 1)
                {
                    OnShowSafe();
                    OnFullyShownSafe();
                }
                else if (m_uiView.ProgressPerState(UIView.State.HIDDEN) >= 1f
                    && Time.frameCount - m_uiView.LastTimeHidden <= 1)
                {
                    OnHidingSafe();
                    OnHiddenSafe();
                }
                else if( Time.frameCount - m_uiView.LastTimeShown <= 1 )
                {
                    OnShowSafe();
                }
                else if( Time.frameCount - m_uiView.LastTimeHiding <= 1 )
                {
                    OnHidingSafe();
                }
            }
        }

        protected virtual void OnDisable()
        {
            
        }

        internal void OnUIViewShow()        { OnShowSafe();         }
        internal void OnUIViewFullyShown()  { OnFullyShownSafe();   }
        internal void OnUIViewHidden()      { OnHiddenSafe();       }
        internal void OnUIViewHiding()      { OnHidingSafe();       }

        // Called when the view is shown (can be overriden)
        private void OnShowSafe()
        {
            // Repeated show notifications while showing or shown are dropped; the latch resets only
            // through the hiding path.
            if( m_lastKnowState == UIBehaviourState.SHOWING || m_lastKnowState == UIBehaviourState.SHOWN )
                return;

            m_lastKnowState = UIBehaviourState.SHOWING;
            OnShow();
        }

        // Called when the view is fully shown
        private void OnFullyShownSafe()
        {
            if (m_lastKnowState == UIBehaviourState.SHOWN)
                return;

            m_lastKnowState = UIBehaviourState.SHOWN;
            OnFullyShown();
        }

        // Called when the view is hiding (prevent extra hlier call)
        private void OnHidingSafe()
        {
            if (m_lastKnowState == UIBehaviourState.HIDING || m_lastKnowState == UIBehaviourState.HIDDEN)
                return;

            m_lastKnowState = UIBehaviourState.HIDING;
            OnHiding();
        }

        // Called when the view is hidden (can be overriden)
        // This method won't be called if the behaviour is disable
        private void OnHiddenSafe()
        {
            if (m_lastKnowState == UIBehaviourState.HIDDEN)
                return;

            m_lastKnowState = UIBehaviourState.HIDDEN;
            OnHidden();
        }

        // Let someone update the state, while the parent is being shown (useful for animation)
        internal void VisibleUpdateSafe()
        {
            // Looks up the parent view lazily, including inactive parents; throws if no UIView
            // exists above this object.
            if (m_uiView == null)
                m_uiView = GetComponentInParent<UIView>(true);

            // Any show progress above zero counts as visible, so updates run during the show
            // animation as well as when fully shown.
            if (m_uiView.ProgressPerState(UIView.State.SHOWN) > 0f)
            {
                OnShowSafe();
                VisibleUpdate();
            }
        }

        // Called when the view is shown  (can be overriden)
        public virtual void OnShow()            { }
        public virtual void OnFullyShown()      { }
        public virtual void OnHiding()          { }
        public virtual void OnHidden()          { }

        public virtual void VisibleUpdate()     { }
    }
}
