using System;
using UnityEngine;
using UnityEngine.Events;

namespace MelreRen
{
	/// <summary>
	/// Generic class handling animation, has to be implemented with a specific property type
	/// </summary>
	[Serializable]
	public abstract class UIAnimationHandler
	{
		/// <summary>
		/// SaveOriginalState runs before Prepare, and UpdateAnimation relies on both having run.
		/// </summary>
		public virtual void SaveOriginalState(UIAnimation animation) { }
		public virtual void RestoreOriginalState(UIAnimation animation) { }
		public abstract void Prepare(UIAnimation animation);
		public abstract void UpdateAnimation(UIAnimation animation, float normalizedTime);
		internal abstract AnimationTargetProperty GetTargetPropertyId();
		/// <summary>
		/// Together with the property id, this decides whether two animations clash; the default 0
		/// makes all handlers of one property clash.
		/// </summary>
		public virtual int GetTargetSubPropertyId()
		{
			return 0;
		}

		/// <summary>
		/// DISABLED: not prepared or finished; INACTIVE: prepared, waiting for its start; ACTIVE:
		/// running.
		/// </summary>
		internal enum AnimationState
		{
			DISABLED,
			INACTIVE,
			ACTIVE
		}

		internal AnimationState State { get; set; }

		[NonSerialized]
		private UIAnimation m_animation;

		/// <summary>
		/// Evaluates the punch curve: 0 at both ends, 1 halfway.
		/// </summary>
		protected float EvaluatePunch(float normalizedTime)
		{
			return Mathf.Sin(normalizedTime * Mathf.PI);
		}

		internal void Init(UIAnimation animation)
		{
			m_animation = animation;
		}

		internal void SaveState()
		{
			SaveOriginalState(m_animation);
		}

		internal void RestoreState()
		{
			RestoreOriginalState(m_animation);
			State = AnimationState.DISABLED;
		}

		internal void Play(float duration, float delay, EasingType easing, bool isFirstPlay, UnityEvent onStartEvent, UnityEvent onEndEvent)
		{
			Prepare(m_animation);
			State = AnimationState.INACTIVE;
		}

		/// <summary>
		/// Applies the eased progress; the start event fires on the first update, the end event
		/// when progress reaches 1, which finishes the handler.
		/// </summary>
		internal void Update(float normalizedTime, UnityEvent onStartEvent, UnityEvent onEndEvent, bool callEvents)
		{
			if (callEvents && State == AnimationState.INACTIVE)
			{
				onStartEvent?.Invoke();
			}
			UpdateAnimation(m_animation, Easing.Get(m_animation.Easing)(normalizedTime));
			if (normalizedTime >= 1f)
			{
				State = AnimationState.DISABLED;
				if (callEvents)
				{
					onEndEvent?.Invoke();
				}
			}
		}

		internal bool IsValid(UnityEngine.Object target, string animationType)
		{
			return target != null;
		}
	}
}
