using UnityEngine;

namespace MelreRen
{
	/// <summary>
	/// Expose UI animations interface in the editor inspector when UIBehaviour during an activation phase
	/// </summary>
	[AddComponentMenu("MelreRen/UIDesign/Animation/Animation Player")]
	public class UIAnimationPlayer : UIBehaviour
	{
		[SerializeField]
		private UIAnimationSequence m_animationSequence;
		[SerializeField]
		private bool m_playOnShow;
		[SerializeField]
		private bool m_loopAnimation;

		/// <summary>
		/// Called when UI is showing
		/// </summary>
		public override void OnShow()
		{
			base.OnShow();

			if (m_playOnShow)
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
			if (UIViewManager.HasInstance())
			{
				// Does nothing when no UIViewManager or manager exists, so early OnShow calls are
				// silently ignored.
				UIAnimationManager animManager = UIViewManager.GetInstance().AnimationManager;
				if (animManager != null)
				{
					if (m_loopAnimation)
					{
						// Uses the Priority from UIBehaviour, so ChangeAnimationPriority elsewhere
						// does not affect later plays.
						animManager.LoopAnimationSequence(m_animationSequence, Priority, delay, UIAnimationManager.AnimationConflictMode.KILL_IF_CURRENTLY_PLAYING);
					}
					else
					{
						animManager.PlayAnimationSequence(m_animationSequence, Priority, delay, null, UIAnimationManager.AnimationConflictMode.KILL_IF_CURRENTLY_PLAYING);
					}
				}
			}
		}

		/// <summary>
		/// Stop to play the animation sequence
		/// </summary>
		/// <param name="shallFinishLoop">The current loop will complet before stopping if set to true</param>
		public void Stop(bool shallFinishLoop)
		{
			if (UIViewManager.HasInstance())
			{
				UIAnimationManager animManager = UIViewManager.GetInstance().AnimationManager;
				// Only acts on a sequence the manager tracks; otherwise calling Stop would restore
				// a state that may not match.
				if (animManager.m_playingAnimationSequences.FindIndex(o => o.Sequence == m_animationSequence) != -1)
				{
					if (m_loopAnimation)
					{
						if (shallFinishLoop)
						{
							animManager.StopAnimationSequence(m_animationSequence);
						}
						else
						{
							// Stops immediately and restores the original state; the manager entry
							// is removed on the next LateUpdate.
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

		/// <summary>
		/// Stopping restores the saved state so a re-enabled element does not keep a half-played
		/// pose.
		/// </summary>
		protected override void OnDisable()
		{
			// Reset animation data if disabled
			m_animationSequence.Stop();
		}

		public override void OnHidden()
		{
			// Reset animation data if hidden
			m_animationSequence.Stop();
		}
	}
}
