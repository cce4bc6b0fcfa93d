using DarkTonic.MasterAudio;
using MoreMountains.NiceVibrations;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using MelreRen.Utils;
namespace MelreRen
{
    /// <summary>
    /// The large negative execution order makes this Awake run before scripts on the default order,
    /// so a view is set up before other components touch it. RequireComponent keeps the Canvas and
    /// Animator present, so lookups for them on this object always find one.
    /// </summary>
    [DefaultExecutionOrder(-10000)][RequireComponent(typeof(RectTransform), typeof(Canvas), typeof(Animator))]
    [AddComponentMenu("Melreren/UIFramework/UIView")]
    public class UIView : MonoBehaviour
    {
        private enum UIViewCommandType
        {
            SHOW,
            HIDE
        }
        /// <summary>
        /// This pairs a child UIBehaviour with a register or unregister request, so the change can
        /// be held in m_behaviourCommandQueue.
        /// </summary>
        private struct UIBehaviourCommand
        {
            public enum Command
            {
                REGISTER,
                UNREGISTER
            }
            public UIBehaviour UIBehaviour
            {
                get;set;
            }
            public Command CommandType
            {
                get;set;
            }
        }
        /// <summary>
        /// This hides the inherited Component.name. It returns the serialized local view name, not
        /// the GameObject name, so code that holds a UIView reference sees m_name. Code that holds
        /// a Component or Object reference still gets the object name.
        /// </summary>
        public string name
        {
            get
            {
                return m_name;
            }
        }
        public bool IsNameless
        {
            get
            {
                return m_isNameless;
            }
        }
        private bool ShouldHideOnStart
        {
            get
            {
                return m_hideOnStart;
            }
        }
        public bool AutoCreateOnStart
        {
            get
            {
                return m_autoCreateOnStart;
            }
        }
        public Canvas Canvas
        {
            get;
            private set;
        }
        public CanvasGroup CanvasGroup
        {
            get;
            private set;
        }
        public GraphicRaycaster GraphicRaycaster
        {
            get;
            private set;
        }
        public RectTransform RectTransform
        {
            get
            {
                // RequireComponent guarantees a RectTransform, so this cast does not yield null on
                // a valid view.
                return transform as RectTransform;
            }
        }
        public UIAnimationManager UIAnimationManager
        {
            get;
            private set;
        }
        public bool IsVisible
        {
            get
            {
                // Visibility follows only the Canvas enabled flag, so a view with no Canvas
                // assigned counts as hidden. IsShowing and IsHiding are tracked separately and can
                // be true while this is false.
                return Canvas != null && Canvas.enabled;
            }
        }
        public bool IsShowing
        {
            get;
            private set;
        }
        public bool IsHiding
        {
            get;
            private set;
        }
        public Action<bool> OnShow
        {
            get;
            set;
        }
        public Action OnFullyShown
        {
            get;
            set;
        }
        public Action<bool> OnHide
        {
            get;
            set;
        }
        public Action OnHidden
        {
            get;
            set;
        }
        /// <summary>
        /// This records whether the most recent Show or Hide skipped animations.
        /// </summary>
        public bool LastVisibilityChangeInstantaneous
        {
            get;
            private set;
        }
        /// <summary>
        /// This is a slash-separated local path, as the tooltip shows, and it is matched when other
        /// views are shown or hidden by name.
        /// </summary>
        [SerializeField]
        [Tooltip("The local name for this view. Used to show either this view, or other views inside this one\n\neg: OnFinalWindow/ViewCountainer/ThisViewName")]
        private string m_name;
        [SerializeField]
        private bool m_isNameless;
        [SerializeField]
        private bool m_hideOnStart;
        [SerializeField]
        private bool m_autoCreateOnStart;
        [SerializeField]
        private bool m_destroyOnHidden;
        [SerializeField]
        private bool m_pauseWhenVisible;
        [SerializeField]
        [Tooltip("If true, will not be destroyed if the scene changes.")]
        private bool m_keepOnSceneChange;
        [SerializeField]
        private bool m_autoApplyCamera;
        [SerializeField]
        private bool m_overridePlaneDistance;
        [SerializeField]
        private float m_planeDistanceOffset;
        [SerializeField]
        private UIAnimationSequence m_showAnimationSequence;
        [SerializeField]
        private UIAnimationSequence m_hideAnimationSequence;
        [SerializeField]
        private bool m_preventAnalyticsEventsOnShow;
        [SerializeField]
        private bool m_preventAnalyticsEventsOnHide;
        [SerializeField]
        [SoundGroup]
        private string m_showSound;
        [SerializeField]
        [SoundGroup]
        private string m_hideSound;
        /// <summary>
        /// This is static, so a single array is shared by every UIView instance rather than kept
        /// per view.
        /// </summary>
        private static Camera[] s_allCameras;
        private UIView m_parentView;
        private List<UIBehaviour> m_childUIBehaviours;
        private List<UIBehaviourCommand> m_behaviourCommandQueue;
        private UIViewCommandType m_lastCommandType;
        private bool m_isIteratingOnChildren;
        private bool m_shownOnce;
        public void Awake()
        {
        }
        private void Start()
        {
        }
        private void OnEnable()
        {
        }
        private void OnDisable()
        {
        }
        public void Show(bool instantAction = false)
        {
        }
        /// <summary>
        /// When callEvents is false, OnShow and OnFullyShown subscribers are meant to be skipped.
        /// </summary>
        public void Show(bool instantAction, bool callEvents)
        {
        }
        private void OnShowEndedFromAnimationSequence()
        {
        }
        private void OnShowEnded(bool callEvents = true)
        {
        }
        public void Hide(bool instantAction = false)
        {
        }
        /// <summary>
        /// When callEvents is false, OnHide and OnHidden subscribers are meant to be skipped.
        /// </summary>
        public void Hide(bool instantAction, bool callEvents)
        {
        }
        private void OnHideEndedFromAnimationSequence()
        {
        }
        private void OnHideEnded(bool callEvents = true)
        {
        }
        private void LateUpdate()
        {
        }
        internal void RegisterChildUIBehaviour(UIBehaviour behaviour)
        {
        }
        internal void UnregisterChildUIBehaviour(UIBehaviour behaviour)
        {
        }
        private void OnChildrenIterationEnd()
        {
        }
        private void HandleAnalyticsEvent(bool isShowEvent)
        {
        }
        public void PlaySound(string soundName)
        {
        }
        public void ShowAnotherView(string viewName)
        {
        }
        public void HideAnotherView(string viewName)
        {
        }
        private Camera FindFirstActiveCamera()
        {
            Camera result = default(Camera);
            return result;
        }
        private void OnDestroy()
        {
        }
    }
}
