/*
 * Wraps one UI animation whose work is done by a UIAnimationHandler, timed inside a
 * UIAnimationSequence. OnAboutToPlay initializes the handler on first use and saves its state
 * once. OnPlay either jumps straight to the end when nothing delays it, or starts the handler with
 * the computed delay. Update maps the sequence time into this animation's 0..1 progress and drives
 * the handler by its state, and RestoreState winds back to the saved state.
 */
using System;
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.Events;

namespace MelreRen
{
	[Serializable]
	public partial class UIAnimation
	{
		public float LastNormalizedTime { get; private set; }

		public bool IsPlaying
		{
			get
			{
				// Both ends are excluded, so an animation at exactly 0 or 1 counts as not playing.
				return this.LastNormalizedTime > 0f && this.LastNormalizedTime < 1f && !this.AnimationDisabled;
			}
		}

		public bool IsBeingOverridenByAnotherAnimation { get; set; }

		public void OnAboutToPlay()
		{
			if (!this.m_isInitialized)
			{
				this.AnimationHandler.Init(this);
				this.OnValidate();
				this.m_isInitialized = true;
			}
			if (this.m_isStateSaved)
			{
				return;
			}
			this.AnimationHandler.SaveState();
			this.m_isStateSaved = true;
		}

		public void OnPlay(UIAnimationSequence sequence, int index, bool isFirstPlay)
		{
			// The override flag is cleared on every play, even for a disabled animation.
			this.IsBeingOverridenByAnotherAnimation = false;
			if (this.AnimationDisabled)
			{
				return;
			}
			if (isFirstPlay && this.CanSetValueImmediately(sequence, index))
			{
				// Prepared as for a normal play, so Finish has a handler to bring to its end value.
				this.OnAboutToPlay();
				this.AnimationHandler.Play(this.Duration, 0f, this.Easing, isFirstPlay, this.OnStartEvent, this.OnEndEvent);
				this.Finish();
				return;
			}
			if (isFirstPlay)
			{
				this.OnAboutToPlay();
			}
			float delay = this.GetDelay(sequence, index);
			this.AnimationHandler.Play(this.Duration, delay, this.Easing, isFirstPlay, this.OnStartEvent, this.OnEndEvent);
		}

		public void RestoreState()
		{
			if (this.m_isStateSaved)
			{
				// Clearing the flag first lets a later play save the state again; Update(0f)
				// applies sequence time 0 before the handler restores what it saved.
				this.m_isStateSaved = false;
				this.Update(0f);
				this.AnimationHandler.RestoreState();
			}
		}

		/// <summary>
		/// Applies the sequence time playTime; true while it is before this animation's end time.
		/// </summary>
		public bool Update(float playTime)
		{
			if (this.AnimationDisabled)
			{
				return false;
			}
			if (!this.m_isInitialized)
			{
				this.AnimationHandler.Init(this);
				this.m_isInitialized = true;
			}
			// Progress runs over Duration up to the end time set by Prepare, clamped to 0..1; a
			// Duration of 0 stays at 0 until Finish.
			float normalizedTime = Mathf.InverseLerp(this.m_endTime - this.Duration, this.m_endTime, playTime);
			this.LastNormalizedTime = normalizedTime;
			switch (this.AnimationHandler.State)
			{
			case UIAnimationHandler.AnimationState.DISABLED:
				break;
			case UIAnimationHandler.AnimationState.INACTIVE:
				// The first call with progress above 0 saves the state if needed, applies progress
				// 0 and turns ACTIVE; the real progress is applied from the next call on.
				if (normalizedTime <= 0f)
				{
					break;
				}
				if (!this.m_isStateSaved)
				{
					this.AnimationHandler.SaveState();
					this.m_isStateSaved = true;
				}
				this.AnimationHandler.Update(0f, this.OnStartEvent, this.OnEndEvent, true);
				this.AnimationHandler.State = UIAnimationHandler.AnimationState.ACTIVE;
				break;
			case UIAnimationHandler.AnimationState.ACTIVE:
				this.AnimationHandler.Update(normalizedTime, this.OnStartEvent, this.OnEndEvent, true);
				break;
			default:
				// Any other handler state makes Update report false.
				return false;
			}
			return playTime < this.m_endTime;
		}

		public float GetDelay(UIAnimationSequence sequence, int index)
		{
			if (this.IsRelativeDelay)
			{
				// A relative delay adds the previous delay in the sequence, e.g. 0.2 after 0.3
				// gives 0.5.
				return this.Delay + sequence.GetPreviousDelay(index);
			}
			return this.Delay;
		}

		public bool CanPlayAnimation()
		{
			return !this.AnimationDisabled && this.Target && this.AnimationHandler.IsValid(this.Target, this.AnimationType);
		}

		internal bool CanSetValueImmediately(UIAnimationSequence sequence, int index)
		{
			// True only when immediate setting is on and the total delay, its own plus any
			// relative previous delay, is zero.
			return this.SetValuesImmediately && (!this.IsRelativeDelay || sequence.GetPreviousDelay(index) == 0f) && this.Delay == 0f;
		}

		public UnityEngine.Object Target;

		public string AnimationType;

		public bool AnimationDisabled;

		[Min(0f)]
		public float Duration;

		[Min(0f)]
		public float Delay;

		public bool IsRelativeDelay;

		public EasingType Easing;

		public bool SetValuesImmediately;

		[SerializeReference]
		public UIAnimationHandler AnimationHandler;

		public UnityEvent OnStartEvent;

		public UnityEvent OnEndEvent;

		private bool m_isInitialized;

		private bool m_isStateSaved;
	}
}
