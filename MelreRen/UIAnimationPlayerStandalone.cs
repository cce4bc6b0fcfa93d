using UnityEngine;

namespace MelreRen
{
	/// <summary>
	/// Play animations in the editor, do not expose UI animations interface, avoid soft locking edge cases
	/// </summary>
	[AddComponentMenu("MelreRen/UIDesign/Animation/Animation Player Standalone")]
	public class UIAnimationPlayerStandalone : MonoBehaviour
	{
		[SerializeField]
		private UIAnimationSequence m_animationSequence;
		[SerializeField]
		private bool m_playOnEnable;
		[SerializeField]
		private bool m_loopAnimation;

		/// <summary>
		/// Looked up once in Awake; if no UIViewManager exists then, Play and Stop do nothing for this
		/// component's lifetime.
		/// </summary>
		private UIAnimationManager m_animationManager;

		void Awake()
		{
			if (UIViewManager.HasInstance())
			{
				m_animationManager = UIViewManager.GetInstance().AnimationManager;
			}
		}

		void OnEnable()
		{
			if (m_playOnEnable)
			{
				Play();
			}
		}

		/// <summary>
		/// (Re)Start playing the animation sequence
		/// </summary>
		/// <param name="delay"></param>
		public void Play(float delay = 0.0f)
		{
			if (m_animationManager != null)
			{
				if (m_loopAnimation)
				{
					// Always priority 0, so this player never wins priority checks against higher
					// priority sequences.
					m_animationManager.LoopAnimationSequence(m_animationSequence, 0, delay, UIAnimationManager.AnimationConflictMode.KILL_IF_CURRENTLY_PLAYING);
				}
				else
				{
					m_animationManager.PlayAnimationSequence(m_animationSequence, 0, delay, null, UIAnimationManager.AnimationConflictMode.KILL_IF_CURRENTLY_PLAYING);
				}
			}
		}

		/// <summary>
		/// Stop to play the animation sequence
		/// </summary>
		/// <param name="shallFinishLoop">The current loop will complet before stopping if set to true</param>
		public void Stop(bool shallFinishLoop)
		{
			if (m_animationManager != null)
			{
				// Without this check, stopping an untracked sequence would restore a possibly
				// stale saved state.
				if (m_animationManager.m_playingAnimationSequences.FindIndex(o => o.Sequence == m_animationSequence) != -1)
				{
					if (m_loopAnimation)
					{
						if (shallFinishLoop)
						{
							m_animationManager.StopAnimationSequence(m_animationSequence);
						}
						else
						{
							m_animationSequence.Stop();
						}
					}
					else
					{
						m_animationSequence.Stop();
					}
				}
			}
		}

		protected void OnDisable()
		{
			// Reset animation data if disabled
			m_animationSequence.Stop();
		}
	}
}
