using System;
using UnityEngine;
using UnityEngine.Events;

namespace MelreRen {
	[RequireComponent( typeof( UIButton ) )]
	[AddComponentMenu( "Ixvotia/Advertising/Rewarded Ad Button" )]
	public class RewardedAdButton : UIBehaviour {
		public UnityEvent OnRewarded {
			get { return m_onRewarded; }
		}

		public UnityEvent OnRewardFail {
			get { return m_onRewardFail; }
		}

		public bool IsReady {
			get { return m_rewardedAdAvailable; }
		}

		public Action OnRVTriggered { get; set; }

		/// <summary>
		/// Use this with caution
		/// </summary>
		public bool BypassRV {
			set { m_bypassRV = value; }
			get { return m_bypassRV; }
		}

		private NetworkReachability m_networkReachability;
		private bool m_rewardedAdAvailable;

		[Header( "Ad Properties" )] [SerializeField]
		private string m_adName;

		[SerializeField] private bool m_autoBindToButton = true;
		[SerializeField] private UnityEvent m_onAdReady;
		[SerializeField] private UnityEvent m_onAdNotReady;

		[Header( "Events" )] [SerializeField]
		private UnityEvent m_onRewarded;

		[SerializeField] private UnityEvent m_onRewardFail;
		private UIButton m_uiButton;
		private bool m_bypassRV;

		protected void Awake() {
			if ( string.IsNullOrEmpty( m_adName ) ) {
				m_adName = AdManager.ADNAME_REWARDED;
			}

			m_uiButton = GetComponent<UIButton>();
			if ( m_autoBindToButton ) {
				m_uiButton.onClick.AddListener( OnClick );
			}

			m_rewardedAdAvailable = AdManager.RewardedAdAvailable;
			NetworkReachability networkReachability = Application.internetReachability;
			if ( m_networkReachability != networkReachability ) {
				OnNetworkChanged( networkReachability );
			}
			else {
				UpdateState();
			}

			AdManager.OnInitialized.AddListener( OnAdInitialized );

			AdManager.OnNetwotkStateChanged.AddListener( OnNetworkChanged );
			AdManager.OnRewardedAvailabilityChanged.AddListener( OnAvailabilityChanged );
		}

		private void OnAdInitialized() {
			m_rewardedAdAvailable = AdManager.RewardedAdAvailable;
			UpdateState();
		}

		public override void OnShow() {
			base.OnShow();
			NetworkReachability networkReachability = Application.internetReachability;
			if ( m_networkReachability != networkReachability ) {
				OnNetworkChanged( networkReachability );
			}
			else {
				UpdateState();
			}
		}

		private void OnNetworkChanged( NetworkReachability reachability ) {
			m_networkReachability = reachability;

			UpdateState();
		}

		private void OnAvailabilityChanged( bool available ) {
			m_rewardedAdAvailable = available;

			UpdateState();
		}

		private void UpdateState() {
			m_uiButton.interactable = m_rewardedAdAvailable && m_networkReachability != NetworkReachability.NotReachable;

			if ( m_uiButton.isActiveAndEnabled ) {
				if ( m_rewardedAdAvailable ) {
					m_onAdReady.Invoke();
				}
				else {
					m_onAdNotReady.Invoke();
				}
			}
		}

		public void OnClick() {
			if ( AdManager.RewardedAdAvailable ) {
				if ( OnRVTriggered != null ) {
					OnRVTriggered();
				}
				else if ( m_bypassRV ) {
					if ( m_onRewarded != null ) {
						m_onRewarded.Invoke();
					}
				}
				else {
					// Listens only for the ad this button shows, so one result rewards once and only here.
					AdManager.OnRewardedResult.AddListener( OnRewardEvent );
					if ( !AdManager.ShowRewarded() ) {
						AdManager.OnRewardedResult.RemoveListener( OnRewardEvent );
						OnFail();
					}
				}
			}
			else {
				OnFail();
			}
		}

		private void OnRewardEvent( AdManager.ERewardedAdResult result ) {
			AdManager.OnRewardedResult.RemoveListener( OnRewardEvent );
			switch ( result ) {
				case AdManager.ERewardedAdResult.Success:
					if ( m_onRewarded != null ) {
						m_onRewarded.Invoke();
					}

					break;
				case AdManager.ERewardedAdResult.Failed:
				case AdManager.ERewardedAdResult.Skipped:
					OnFail();
					break;
			}
		}

		private void OnFail() {
			if ( m_onRewardFail != null ) {
				m_onRewardFail.Invoke();
			}
		}

		protected void OnDestroy() {
			AdManager.OnInitialized.RemoveListener( OnAdInitialized );
			AdManager.OnNetwotkStateChanged.RemoveListener( OnNetworkChanged );
			AdManager.OnRewardedAvailabilityChanged.RemoveListener( OnAvailabilityChanged );
			AdManager.OnRewardedResult.RemoveListener( OnRewardEvent );
		}

		private void Reset() {
#if UNITY_EDITOR
			UIButton uiButton = gameObject.GetComponent<UIButton>();
			if ( uiButton == null ) {
				uiButton = gameObject.AddComponent<UIButton>();
			}

			uiButton.Feedback = CreateFeedback( true );
			uiButton.InitFeedbacks();

			if ( GetComponent<MelreRen.GraphicAssistant>() == null ) {
				gameObject.AddComponent<MelreRen.GraphicAssistant>();
			}
#endif
		}

		internal static UIButton.FeedbackDefinition CreateFeedback( bool isSuccessFeedback ) {
			return new UIButton.FeedbackDefinition {
				HighlightGraphicColor = new MelreRen.PropertyFeedbackColor( MelreRen.PropertyFeedback.Mode.Instant, new Color( 0.3960785f, 0.6274511f, 0.5529412f ) ),
				PressedGraphicColor = new MelreRen.PropertyFeedbackColor( MelreRen.PropertyFeedback.Mode.Instant, new Color( 0.3308823f, 0.5246792f, 0.4621786f ) ),
				PressedTextColor = new MelreRen.PropertyFeedbackColor( MelreRen.PropertyFeedback.Mode.Instant, new Color( 0.6980392f, 0.7058824f, 0.7215686f ) ),
				DisabledGraphicColor = new MelreRen.PropertyFeedbackColor( MelreRen.PropertyFeedback.Mode.Instant, new Color( 0.2195402f, 0.2096387f, 0.2310344f ) ),
				DisabledTextColor = new MelreRen.PropertyFeedbackColor( MelreRen.PropertyFeedback.Mode.Instant, new Color( 0.3764706f, 0.3764706f, 0.3764706f ) ),
				SelectedGraphicColor = new MelreRen.PropertyFeedbackColor( MelreRen.PropertyFeedback.Mode.Instant, new Color( 0.3960785f, 0.6274511f, 0.5529412f ) )
			};
		}
	}
}
