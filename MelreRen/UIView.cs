/*
 * Drives the visibility of one UI screen. Show and Hide set the state flags, record frame numbers,
 * toggle the canvas and raycaster, notify child behaviours and fire callbacks, sound and
 * analytics. Each transition then either ends at once or waits for the animation manager to call
 * back when its sequence finishes. m_lastCommandType is the shared guard: a sequence callback
 * completes its transition only if no opposite command came after it. Children collected in Awake
 * can join or leave later; those calls are queued while NotifyChildren iterates and replayed
 * afterwards.
 */
using DarkTonic.MasterAudio;
using MoreMountains.NiceVibrations;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
namespace MelreRen
{
    /// <summary>
    /// Order -10000 makes Unity call this component's event functions before scripts at the default
    /// order of 0, so child lists and canvas references exist before most other scripts run; the
    /// required Canvas is used without a null check when toggling visibility.
    /// </summary>
    [DefaultExecutionOrder(-10000)][RequireComponent(typeof(RectTransform), typeof(Canvas), typeof(Animator))]
    [AddComponentMenu("Melreren/UIFramework/UIView")]
    public class UIView : MonoBehaviour
    {
        public enum State
        {
            SHOWN,
            HIDDEN
        }
        private enum UIViewCommandType
        {
            SHOW,
            HIDE
        }
        /// <summary>
        /// A register or unregister request deferred because it arrived while the child list was
        /// being iterated.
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
        /// Hides UnityEngine.Object.name: it returns the serialized local name, not the
        /// GameObject's, and that value keys the saved show/hide counts and analytics event ids.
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
                return transform as RectTransform;
            }
        }
        public UIAnimationManager UIAnimationManager
        {
            get;
            private set;
        }
        /// <summary>
        /// Follows the canvas, so it stays true during a hide animation until the hide ends and
        /// disables the canvas.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return Canvas != null && Canvas.enabled;
            }
        }
        /// <summary>
        /// True from Show until the show ends, either in the same call or in the sequence callback.
        /// </summary>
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
        public bool LastVisibilityChangeInstantaneous
        {
            get;
            private set;
        }
        /// <summary>
        /// Frame numbers of the last Show, full show, Hide and full hide; far in the past until
        /// they happen.
        /// </summary>
        public int LastTimeShown { get; private set; } = int.MinValue / 2;
        /// <summary>
        /// Half of int.MinValue keeps differences such as Time.frameCount - LastTimeShown from
        /// overflowing: at frame 100 that is 100 + 1,073,741,824, well inside int range.
        /// </summary>
        public int LastTimeFullyShown { get; private set; } = int.MinValue / 2;
        public int LastTimeHiding { get; private set; } = int.MinValue / 2;
        public int LastTimeHidden { get; private set; } = int.MinValue / 2;
        /// <summary>
        /// Set once the view manager has registered this instance under its name.
        /// </summary>
        public bool IsRegistered
        {
            get;
            private set;
        }
        /// <summary>
        /// The params the view manager handed this instance when registering it.
        /// </summary>
        public object ViewParams
        {
            get;
            private set;
        }
        [SerializeField]
        [Tooltip("The local name for this view. Used to show either this view, or other views inside this one\n\neg: OnFinalWindow/ViewCountainer/ThisViewName")]
        private string m_name;
        /// <summary>
        /// Nameless views skip manager registration in Awake and are never counted in analytics.
        /// </summary>
        [SerializeField]
        private bool m_isNameless;
        [SerializeField]
        private bool m_hideOnStart;
        [SerializeField]
        private bool m_autoCreateOnStart;
        /// <summary>
        /// Destroys the GameObject whenever a hide completes, instant hides included, such as the
        /// one Start issues.
        /// </summary>
        [SerializeField]
        private bool m_destroyOnHidden;
        /// <summary>
        /// Writes the global Time.timeScale directly: 0 once fully shown, 1 as soon as a hide
        /// starts.
        /// </summary>
        [SerializeField]
        private bool m_pauseWhenVisible;
        [SerializeField]
        [Tooltip("If true, will not be destroyed if the scene changes.")]
        private bool m_keepOnSceneChange;
        [SerializeField]
        private bool m_autoApplyCamera;
        /// <summary>
        /// With this set, ApplyCamera adds m_planeDistanceOffset to the canvas's current plane
        /// distance.
        /// </summary>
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
        /// <summary>
        /// Left empty or set to MasterAudio's no-group name, no sound plays.
        /// </summary>
        [SerializeField]
        [SoundGroup]
        private string m_showSound;
        [SerializeField]
        [SoundGroup]
        private string m_hideSound;
        /// <summary>
        /// Refilled on every camera search; no instance relies on its earlier contents.
        /// </summary>
        private static Camera[] s_allCameras;
        private UIView m_parentView;
        private List<UIBehaviour> m_childUIBehaviours;
        private List<UIBehaviourCommand> m_behaviourCommandQueue;
        /// <summary>
        /// Written by every Show and Hide and read by the sequence callbacks to drop a completion
        /// that a later opposite command has overridden.
        /// </summary>
        private UIViewCommandType m_lastCommandType;
        /// <summary>
        /// True only inside NotifyChildren's loop; register calls check it to decide between
        /// queuing and applying at once.
        /// </summary>
        private bool m_isIteratingOnChildren;
        /// <summary>
        /// Set when a show completes, so Start does not hide a view that has already been shown.
        /// </summary>
        private bool m_shownOnce;
        /// <summary>
        /// If no view manager exists, UIAnimationManager stays null and every Show and Hide
        /// finishes instantly. CanvasGroup and GraphicRaycaster are optional and may be null.
        /// </summary>
        public void Awake()
        {
            Canvas = GetComponent<Canvas>();
            CanvasGroup = GetComponent<CanvasGroup>();
            GraphicRaycaster = GetComponent<GraphicRaycaster>();
            UIAnimationManager = UIViewManager.GetInstance()?.AnimationManager;
            m_childUIBehaviours = new List<UIBehaviour>();
            m_behaviourCommandQueue = new List<UIBehaviourCommand>();
            // Behaviours under a nested view belong to that view, so only the nearest view takes them.
            foreach (UIBehaviour child in GetComponentsInChildren<UIBehaviour>(true))
            {
                if (child.GetComponentInParent<UIView>(true) == this)
                {
                    child.UIView = this;
                    m_childUIBehaviours.Add(child);
                }
            }
            if (!IsNameless)
            {
                UIViewManager.GetInstance()?.RegisterAliveView(this);
            }
            if (m_keepOnSceneChange)
            {
                DontDestroyOnLoad(gameObject);
            }
            // Runs here for the first scene and again from OnSceneLoaded after each later load.
            ApplyCamera();
        }
        private void Start()
        {
            // A view already shown by then (e.g. created by ShowView) stays shown.
            if (ShouldHideOnStart && !IsShowing && !m_shownOnce)
            {
                Hide(true, false);
            }
        }
        /// <summary>
        /// Subscribed only while enabled, so a disabled view does not pick up cameras from scenes
        /// loaded in the meantime.
        /// </summary>
        private void OnEnable()
        {
            SceneManager.sceneLoaded += OnSceneLoaded;
        }
        private void OnDisable()
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }
        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            ApplyCamera();
        }
        /// <summary>
        /// The camera found may be null when no camera is active, and that null is assigned as
        /// well.
        /// </summary>
        private void ApplyCamera()
        {
            if (m_autoApplyCamera && Canvas != null)
            {
                Canvas.worldCamera = FindFirstActiveCamera();
                if (m_overridePlaneDistance)
                {
                    Canvas.planeDistance += m_planeDistanceOffset;
                }
            }
        }
        public void Show(bool instantAction = false)
        {
            Show(instantAction, true);
        }
        /// <summary>
        /// The flags and the enabled canvas come before child notification, so children already see
        /// IsShowing. With callEvents false, children are still notified, but OnShow, the sound,
        /// analytics and OnFullyShown are skipped. Example: Show(false) with a sequence and a
        /// manager enables the canvas now and completes later in the callback; Show(true) completes
        /// within this call.
        /// </summary>
        public void Show(bool instantAction, bool callEvents)
        {
            IsShowing = true;
            IsHiding = false;
            m_lastCommandType = UIViewCommandType.SHOW;
            LastVisibilityChangeInstantaneous = instantAction;
            LastTimeShown = Time.frameCount;
            SetCanvasEnabled(true);
            NotifyChildren(child => child.OnUIViewShow());
            if (callEvents)
            {
                OnShow?.Invoke(instantAction);
                PlaySound(m_showSound);
                if (!m_preventAnalyticsEventsOnShow)
                {
                    HandleAnalyticsEvent(true);
                }
            }
            // Without a sequence or animation manager, a show behaves as instant even when
            // instantAction is false.
            if (instantAction || m_showAnimationSequence == null || UIAnimationManager == null)
            {
                OnShowEnded(callEvents);
            }
            else
            {
                UIAnimationManager.PlayAnimationSequence(m_showAnimationSequence, 0, 0f, OnShowEndedFromAnimationSequence);
            }
        }
        private void OnShowEndedFromAnimationSequence()
        {
            // A Hide issued meanwhile wins over a show sequence that still finishes.
            if (m_lastCommandType == UIViewCommandType.SHOW)
            {
                OnShowEnded();
            }
        }
        /// <summary>
        /// The animation path passes no argument, so events fire there by default.
        /// </summary>
        private void OnShowEnded(bool callEvents = true)
        {
            IsShowing = false;
            LastTimeFullyShown = Time.frameCount;
            m_shownOnce = true;
            // The pause starts once the view is fully shown, so its show animation still plays.
            if (m_pauseWhenVisible)
            {
                Time.timeScale = 0f;
            }
            NotifyChildren(child => child.OnUIViewFullyShown());
            if (callEvents)
            {
                OnFullyShown?.Invoke();
            }
        }
        public void Hide(bool instantAction = false)
        {
            Hide(instantAction, true);
        }
        /// <summary>
        /// The canvas stays enabled until the hide ends, so the hide sequence is visible while it
        /// plays.
        /// </summary>
        public void Hide(bool instantAction, bool callEvents)
        {
            IsHiding = true;
            IsShowing = false;
            m_lastCommandType = UIViewCommandType.HIDE;
            LastVisibilityChangeInstantaneous = instantAction;
            LastTimeHiding = Time.frameCount;
            // Unpaused first, so the hide animation plays.
            if (m_pauseWhenVisible)
            {
                Time.timeScale = 1f;
            }
            NotifyChildren(child => child.OnUIViewHiding());
            if (callEvents)
            {
                OnHide?.Invoke(instantAction);
                PlaySound(m_hideSound);
                if (!m_preventAnalyticsEventsOnHide)
                {
                    HandleAnalyticsEvent(false);
                }
            }
            if (instantAction || m_hideAnimationSequence == null || UIAnimationManager == null)
            {
                OnHideEnded(callEvents);
            }
            else
            {
                UIAnimationManager.PlayAnimationSequence(m_hideAnimationSequence, 0, 0f, OnHideEndedFromAnimationSequence);
            }
        }
        /// <summary>
        /// A Show issued while the hide sequence plays wins, and the late callback is ignored.
        /// </summary>
        private void OnHideEndedFromAnimationSequence()
        {
            if (m_lastCommandType == UIViewCommandType.HIDE)
            {
                OnHideEnded();
            }
        }
        /// <summary>
        /// Destroy runs last, after children and OnHidden have been told; OnDestroy then
        /// unregisters the view from the manager.
        /// </summary>
        private void OnHideEnded(bool callEvents = true)
        {
            IsHiding = false;
            LastTimeHidden = Time.frameCount;
            SetCanvasEnabled(false);
            NotifyChildren(child => child.OnUIViewHidden());
            if (callEvents)
            {
                OnHidden?.Invoke();
            }
            if (m_destroyOnHidden)
            {
                Destroy(gameObject);
            }
        }
        /// <summary>
        /// The raycaster is toggled with the canvas so a hidden view stops catching clicks.
        /// </summary>
        private void SetCanvasEnabled(bool enabled)
        {
            Canvas.enabled = enabled;
            if (GraphicRaycaster != null)
            {
                GraphicRaycaster.enabled = enabled;
            }
        }
        /// <summary>
        /// 1 once the view has fully reached the state, the sequence progress while it moves there,
        /// and 0 while it moves to the other state.
        /// </summary>
        public float ProgressPerState(State state)
        {
            // Example: while hiding, SHOWN gives 0 from the last line and HIDDEN gives the hide
            // sequence's progress. Once the hide ends, HIDDEN gives 1 because IsVisible is false
            // and matches toShown being false.
            bool toShown = state == State.SHOWN;
            if (toShown ? IsShowing : IsHiding)
            {
                UIAnimationSequence sequence = toShown ? m_showAnimationSequence : m_hideAnimationSequence;
                return sequence != null && sequence.IsPlaying ? sequence.Progress : 0f;
            }
            return !IsShowing && !IsHiding && IsVisible == toShown ? 1f : 0f;
        }
        /// <summary>
        /// Children get VisibleUpdateSafe every frame the canvas is enabled, including during a
        /// hide animation.
        /// </summary>
        private void LateUpdate()
        {
            if (IsVisible)
            {
                NotifyChildren(child => child.VisibleUpdateSafe());
            }
        }
        /// <summary>
        /// Children that register or unregister during the loop are queued and applied after it.
        /// Disabled children are skipped; they catch up in their OnEnable.
        /// </summary>
        private void NotifyChildren(Action<UIBehaviour> notify)
        {
            // Changing a List inside its foreach throws InvalidOperationException, so register
            // calls made by a notified child are queued while this flag is set.
            m_isIteratingOnChildren = true;
            foreach (UIBehaviour child in m_childUIBehaviours)
            {
                // The null test also catches children destroyed without unregistering, because
                // Unity's == reports destroyed objects as null.
                if (child != null && child.isActiveAndEnabled)
                {
                    notify(child);
                }
            }
            m_isIteratingOnChildren = false;
            OnChildrenIterationEnd();
        }
        /// <summary>
        /// The Contains check keeps each child listed once; queued registrations pass through it
        /// again when they are replayed.
        /// </summary>
        internal void RegisterChildUIBehaviour(UIBehaviour behaviour)
        {
            // Before Awake the lists do not exist yet; Awake then collects the child itself.
            if (m_childUIBehaviours == null)
            {
                return;
            }
            if (m_isIteratingOnChildren)
            {
                m_behaviourCommandQueue.Add(new UIBehaviourCommand { UIBehaviour = behaviour, CommandType = UIBehaviourCommand.Command.REGISTER });
            }
            else if (!m_childUIBehaviours.Contains(behaviour))
            {
                m_childUIBehaviours.Add(behaviour);
            }
        }
        /// <summary>
        /// Removing a child that is not listed has no effect.
        /// </summary>
        internal void UnregisterChildUIBehaviour(UIBehaviour behaviour)
        {
            if (m_childUIBehaviours == null)
            {
                return;
            }
            if (m_isIteratingOnChildren)
            {
                m_behaviourCommandQueue.Add(new UIBehaviourCommand { UIBehaviour = behaviour, CommandType = UIBehaviourCommand.Command.UNREGISTER });
            }
            else
            {
                m_childUIBehaviours.Remove(behaviour);
            }
        }
        /// <summary>
        /// The flag is already false here, so each replayed command changes the list directly
        /// instead of being queued again.
        /// </summary>
        private void OnChildrenIterationEnd()
        {
            foreach (UIBehaviourCommand command in m_behaviourCommandQueue)
            {
                if (command.CommandType == UIBehaviourCommand.Command.REGISTER)
                {
                    RegisterChildUIBehaviour(command.UIBehaviour);
                }
                else
                {
                    UnregisterChildUIBehaviour(command.UIBehaviour);
                }
            }
            m_behaviourCommandQueue.Clear();
        }
        /// <summary>
        /// Counts the show or hide of this named view in the saved data and reports it.
        /// </summary>
        private void HandleAnalyticsEvent(bool isShowEvent)
        {
            UIFrameworkSaveData saveData = UIViewManager.GetInstance()?.UIFrameworkSaveData;
            if (IsNameless || saveData == null)
            {
                return;
            }
            Dictionary<string, int> counts = isShowEvent ? saveData.UIViewShowCount : saveData.UIViewHideCount;
            counts.TryGetValue(name, out int count);
            counts[name] = ++count;
            AnalyticManager.Instance.TrackDesignEvent((isShowEvent ? "UIViewShow:" : "UIViewHide:") + name, count);
        }
        /// <summary>
        /// Shared by show and hide, and public so other code can play sounds through a view.
        /// </summary>
        public void PlaySound(string soundName)
        {
            if (!string.IsNullOrEmpty(soundName) && soundName != MasterAudio.NoGroupName)
            {
                MasterAudio.PlaySound(soundName);
            }
        }
        /// <summary>
        /// Forwards to the view manager and does nothing when no manager exists; HideAnotherView
        /// works the same way.
        /// </summary>
        public void ShowAnotherView(string viewName)
        {
            UIViewManager.GetInstance()?.ShowView(viewName);
        }
        public void HideAnotherView(string viewName)
        {
            UIViewManager.GetInstance()?.HideView(viewName);
        }
        /// <summary>
        /// Returns the first active and enabled camera in Camera.allCameras order, or null when
        /// there is none.
        /// </summary>
        private Camera FindFirstActiveCamera()
        {
            s_allCameras = Camera.allCameras;
            foreach (Camera camera in s_allCameras)
            {
                if (camera != null && camera.isActiveAndEnabled)
                {
                    return camera;
                }
            }
            return null;
        }
        private void OnDestroy()
        {
            UIViewManager.GetInstance()?.UnregisterAliveView(this);
        }
        /// <summary>
        /// Stores the params and reports success; the data argument is not read.
        /// </summary>
        internal bool TryRegisterView(in UIFrameworkData data, in object viewParams)
        {
            ViewParams = viewParams;
            return true;
        }
        internal void RegisterViewReady()
        {
            IsRegistered = true;
        }
        internal void UnRegisterViewToData()
        {
            IsRegistered = false;
        }
        /// <summary>
        /// On a prefab view: creates the instance, which registers itself as the alive view of its
        /// name when it wakes.
        /// </summary>
        internal bool TryRegisterAgainstOwners(out UIView instance)
        {
            // Activating the clone makes its Awake run if the source was inactive, and Awake is
            // where the new instance registers with the manager.
            instance = Instantiate(this);
            instance.gameObject.SetActive(true);
            return instance != null;
        }
    }
}
