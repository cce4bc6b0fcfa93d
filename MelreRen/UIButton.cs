/*
 * Routes clicks of the required Button through a gate, then plays feedback. The Button's onClick
 * calls OnClick, which drops clicks during a cooldown or while Interactable is false, runs the
 * action given to SetupOnClick, and then plays either the SUCCESS entry of the per-type
 * definitions or the single default definition. Playing a definition first hands it to an
 * IButtonFeedbackProvider, then falls back to sound, haptics and the custom event unless the
 * provider claims each one. It also tracks analytics and can start a cooldown that disables the
 * Button until a scheduled callback re-enables it. On full hide, every definition's animation
 * sequence is stopped.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

using MoreMountains.NiceVibrations;

using MelreRen.Analytics;

using DarkTonic.MasterAudio;

namespace MelreRen
{
    [RequireComponent(typeof(Button))]
    [AddComponentMenu("MelreRen/UIBehaviours/UI Button")]
    public class UIButton : UIBehaviour
    {
        /// <summary>
        /// Keys of the per-type definitions. OnClick only picks SUCCESS; the others play only
        /// through PlayFeedback(FeedbackType).
        /// </summary>
        public enum FeedbackType
        {
            SUCCESS,
            FAILURE,
            USER_DEFINED_1,
            USER_DEFINED_2,
            USER_DEFINED_3
        }

        /// <summary>
        /// One feedback's settings. The inspector edits the serialized fields, while the colour
        /// properties are plain auto-properties that Unity does not serialize.
        /// </summary>
        [System.Serializable]
        public class FeedbackDefinition
        {
            [Header("Animation")]
            [SerializeField]
            private UIAnimationSequence m_clickAnimationSequence = new UIAnimationSequence();

            [Header("Sound")]
            [SerializeField][SoundGroup]
            private string m_clickSound;

            [Header("Vibration")]
            [SerializeField]
            private HapticTypes m_hapticType;

            [Header("Analytics")]
            [SerializeField]
            private string m_analyticsEventName;

            [Header("Custom Event")]
            [SerializeField]
            private UnityEvent m_customEvent;

            public UIAnimationSequence  ClickAnimationSequence  { get => m_clickAnimationSequence;  set => m_clickAnimationSequence = value; }
            public string               ClickSound              { get => m_clickSound;              set => m_clickSound = value; }
            public HapticTypes          HapticType              { get => m_hapticType;              set => m_hapticType = value; }
            public string               AnalyticsEventName      { get => m_analyticsEventName;      set => m_analyticsEventName = value; }
            public UnityEvent           CustomEvent             { get => m_customEvent;             set => m_customEvent = value; }

            // Colours a GraphicAssistant can give the button's graphic and text per state.
            public PropertyFeedbackColor HighlightGraphicColor  { get; set; }
            public PropertyFeedbackColor PressedGraphicColor    { get; set; }
            public PropertyFeedbackColor PressedTextColor       { get; set; }
            public PropertyFeedbackColor DisabledGraphicColor   { get; set; }
            public PropertyFeedbackColor DisabledTextColor      { get; set; }
            public PropertyFeedbackColor SelectedGraphicColor   { get; set; }
        }

        //
        [Header("Anti Spam")]
        [SerializeField][Min(0f)]
        private float       m_clickCooldownDuration = 0f;

        //
        [Header("Animations")]
        [SerializeField]
        private bool        m_hasMultipleFeedbacks = false;
        [SerializeField]
        private GameObject  m_feedbackProviderObject;

        //
        [SerializeField]
        private SerializableDictionary<FeedbackType, FeedbackDefinition>    m_feedbackDefinitions;
        [SerializeField]
        private FeedbackDefinition                                          m_defaultFeedback;

        /// <summary>
        /// m_interactable gates OnClick but is separate from the Button's own interactable state
        /// (see interactable below). The cooldown toggles the Button, not this flag.
        /// </summary>
        private bool    m_interactable          = true;
        private bool    m_isInClickCooldown     = false;
        private float   m_clickCooldown         = 0f;

        /// <summary>
        /// The setter does not clamp: Min(0) applies only in the inspector, and any non-zero value
        /// starts a cooldown after feedback.
        /// </summary>
        public float ClickCooldownDuration
        {
            get { return m_clickCooldownDuration; }
            set { m_clickCooldownDuration = value; }
        }

        public SerializableDictionary<FeedbackType, FeedbackDefinition> FeedbackDefinitions     => m_feedbackDefinitions;
        public bool PreventPlayFeedbackAutomatically { get; set; }
        public bool Interactable
        {
            get { return m_interactable;    }
            set { m_interactable = value;   }
        }

        // The Button's own click event and interactable state.
        public UnityEvent onClick => GetComponent<Button>().onClick;
        /// <summary>
        /// Reads and writes the Button component directly, fetching it with GetComponent on each
        /// access, so it works even before Awake has cached m_button.
        /// </summary>
        public bool interactable
        {
            get { return GetComponent<Button>().interactable;    }
            set { GetComponent<Button>().interactable = value;   }
        }

        /// <summary>
        /// Setters only: each stores into the dictionary, adding the key or replacing its existing
        /// entry.
        /// </summary>
        public FeedbackDefinition SuccessFeedbackDefinition     { set => m_feedbackDefinitions[FeedbackType.SUCCESS] = value; }
        public FeedbackDefinition ErrorFeedbackDefinition       { set => m_feedbackDefinitions[FeedbackType.FAILURE] = value; }

        private System.Action   m_onClickAction;

        /// <summary>
        /// The action runs on clicks that pass the button's gate (Interactable, cooldown).
        /// </summary>
        public void SetupOnClick(System.Action action)
        {
            m_onClickAction = action;
        }

        //
        private IButtonFeedbackProvider                             m_feedbackProvider;
        private UnityEngine.UI.Button                               m_button;

        protected void Awake()
        {
            m_button = GetComponent<Button>();
            m_button.onClick.AddListener(OnClick);

            // Multiple-feedback mode needs a provider on m_feedbackProviderObject and at least one
            // definition. Failing either check logs an error and falls back to single mode.
            if( m_hasMultipleFeedbacks )
            {
                if( m_feedbackProviderObject == null || m_feedbackProviderObject.GetComponent<IButtonFeedbackProvider>() == null )
                {
                    Debug.LogError("You need to set a non-null GameObject 'm_feedbackProviderObject' with a IButtonFeedbackProvider");
                    m_hasMultipleFeedbacks = false;
                }
                else
                {
                    m_feedbackProvider = m_feedbackProviderObject.GetComponent<IButtonFeedbackProvider>();

                    if(m_feedbackDefinitions.Count == 0)
                    {
                        Debug.LogError("The button has to define at least one feedback");
                        m_hasMultipleFeedbacks = false;
                    }
                }
            }

            // In single mode the provider is looked up on this GameObject, replacing any found on
            // m_feedbackProviderObject. It may be null, in which case feedback uses only the
            // fallbacks.
            if (m_hasMultipleFeedbacks == false)
                m_feedbackProvider = GetComponent<IButtonFeedbackProvider>();
        }

        // Called when we tap the button
        private void OnClick()
        {
            // Clicks outside play mode are ignored.
            if( Application.isPlaying )
            {
                if (m_isInClickCooldown || m_interactable == false)
                    return;

                // The action runs before any feedback, so it still runs if PlayFeedback later
                // finds no matching definition.
                m_onClickAction?.Invoke();

                if ( m_hasMultipleFeedbacks )
                {
                    FeedbackType feedbackType = FeedbackType.SUCCESS;

                    // Setting PreventPlayFeedbackAutomatically lets the caller choose the type
                    // later through PlayFeedback(FeedbackType). It has no effect in single mode,
                    // where the default feedback always plays.
                    if (PreventPlayFeedbackAutomatically == false)
                        PlayFeedback(feedbackType);
                }
                else
                {
                    PlayFeedback(m_defaultFeedback);
                }
            }
        }

        /// <summary>
        /// Missing keys are ignored, so no sound, analytics or cooldown follows. The copy takes
        /// only the five inspector fields, and its colour properties stay unset. Its animation
        /// sequence and event are the same objects as in the stored definition.
        /// </summary>
        public void PlayFeedback(FeedbackType feedbackType)
        {
            if (m_feedbackDefinitions.ContainsKey(feedbackType))
            {
                FeedbackDefinition feedbackDefinition = new FeedbackDefinition();

                feedbackDefinition.ClickAnimationSequence = m_feedbackDefinitions[feedbackType].ClickAnimationSequence;
                feedbackDefinition.ClickSound = m_feedbackDefinitions[feedbackType].ClickSound;
                feedbackDefinition.HapticType = m_feedbackDefinitions[feedbackType].HapticType;
                feedbackDefinition.AnalyticsEventName = m_feedbackDefinitions[feedbackType].AnalyticsEventName;
                feedbackDefinition.CustomEvent = m_feedbackDefinitions[feedbackType].CustomEvent;

                PlayFeedback(feedbackDefinition);
            }
        }

        /// <summary>
        /// The provider plays first, then each fallback runs unless the provider returns true from
        /// its matching Prevent call; with no provider, all fallbacks run. Analytics ignore the
        /// provider. Example: a provider that prevents sound but not haptics leaves MasterAudio
        /// silent while MMVibrationManager still fires.
        /// </summary>
        private void PlayFeedback(FeedbackDefinition feedback)
        {
            // Triggers the play button feedback
            if (m_feedbackProvider != null)
                m_feedbackProvider.PlayFeedback(feedback);
            
            // Play sound
            if (string.IsNullOrEmpty(feedback.ClickSound) == false && (m_feedbackProvider == null || m_feedbackProvider.PreventFallbackSound(feedback) == false) )
                    MasterAudio.PlaySound(feedback.ClickSound);

            // Vibration
            if ( m_feedbackProvider == null || m_feedbackProvider.PreventFallbackHaptic(feedback) == false )
                MMVibrationManager.Haptic(feedback.HapticType);

            // Custom event
            if (feedback.CustomEvent != null && (m_feedbackProvider == null || m_feedbackProvider.PreventFallbackCustomEvent(feedback) == false) )
                feedback.CustomEvent.Invoke();

            // Analytics
            if (string.IsNullOrEmpty(feedback.AnalyticsEventName) == false)
                AnalyticManager.Instance.TrackDesignEvent(feedback.AnalyticsEventName);

            // Anti Click Spamming
            if (m_clickCooldownDuration != 0)
            {
                // Disables the Button and sets the flag checked in OnClick; UpdateManager then
                // calls OnCoolDownComplete after m_clickCooldownDuration. Example: 0.5 makes
                // clicks within half a second of the feedback do nothing.
                m_button.interactable = false;
                m_isInClickCooldown = true;
                m_clickCooldown = 0;
                UpdateManager.AddInvoke(this, OnCoolDownComplete, m_clickCooldownDuration);
            }
        }

        public override void VisibleUpdate()            
        { 
            // We restore the normal state (only if the OnHide has been called)
            if (m_feedbackProvider != null)
                m_feedbackProvider.VisibleUpdate();
        }

        /// <summary>
        /// The provider is told of the hide first, then ResetFeedbacks stops every animation
        /// sequence.
        /// </summary>
        public override void OnHidden()
        {
            base.OnHidden();
            if (m_feedbackProvider != null)
                m_feedbackProvider.OnHidden();

            ResetFeedbacks();
        }

        /// <summary>
        /// Unity's overloaded null check skips a destroyed Button, and the flag is cleared
        /// regardless.
        /// </summary>
        private void OnCoolDownComplete()
        {
            if (m_button != null)
                m_button.interactable = true;

            m_isInClickCooldown = false;
        }

        /// <summary>
        /// Editor Reset builds one definition per FeedbackType plus the default. It then calls
        /// OnEnable so the button joins its parent view and applies the view's current state.
        /// </summary>
        private void Reset()
        {
            m_feedbackDefinitions = new SerializableDictionary<FeedbackType, FeedbackDefinition>();
            m_feedbackDefinitions[FeedbackType.SUCCESS]         = CreateFeedback();
            m_feedbackDefinitions[FeedbackType.FAILURE]         = CreateFeedback();
            m_feedbackDefinitions[FeedbackType.USER_DEFINED_1]  = CreateFeedback();
            m_feedbackDefinitions[FeedbackType.USER_DEFINED_2]  = CreateFeedback();
            m_feedbackDefinitions[FeedbackType.USER_DEFINED_3]  = CreateFeedback();

            m_defaultFeedback                                   = CreateFeedback();

            OnEnable();
        }

        /// <summary>
        /// Stops the default sequence and each dictionary entry's sequence. Every entry is expected
        /// to have a non-null ClickAnimationSequence.
        /// </summary>
        internal void ResetFeedbacks()
        {
            if (m_defaultFeedback != null)
                m_defaultFeedback.ClickAnimationSequence.Stop(true);

            foreach (KeyValuePair <FeedbackType, FeedbackDefinition> kvp in m_feedbackDefinitions)
                kvp.Value.ClickAnimationSequence.Stop(true);
        }

        private FeedbackDefinition CreateFeedback()
        {
            FeedbackDefinition feedback                 = new FeedbackDefinition();
            // The default analytics name is the enum member's name.
            feedback.AnalyticsEventName                 = AnalyticsEventType.UI_BUTTON_PRESSED.ToString();
            feedback.HapticType                         = HapticTypes.None;

            // The sound group is set only in edit mode and when the "MasterAudio".Exists() check
            // passes. Otherwise ClickSound stays null and PlayFeedback plays no sound.
            if( Application.isPlaying == false && "MasterAudio".Exists() )
                feedback.ClickSound                     = MasterAudio.NoGroupName;

            feedback.ClickAnimationSequence             = new UIAnimationSequence();
            // UIView is null here until the button has joined its parent view.
            feedback.ClickAnimationSequence.UIView      = UIView;
            feedback.ClickAnimationSequence.PlayMode    = UIAnimationSequence.Mode.SEQUENCE;

            feedback.CustomEvent                        = new UnityEvent();
            return feedback;
        }
    }
}
