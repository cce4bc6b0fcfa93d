using UnityEngine;

namespace MelreRen
{
	/// <summary>
	/// The part of UIAnimation that UIAnimationSequence and UIAnimationManager drive: times are in
	/// the sequence's play time.
	/// </summary>
	public partial class UIAnimation
	{
		private float m_endTime;

		internal void SaveState()
		{
			this.OnAboutToPlay();
		}

		/// <summary>
		/// Sets the play time at which this animation ends (its delay and duration run before it)
		/// and lets the handler resolve its values.
		/// </summary>
		internal void Prepare(float startTime, float endTime)
		{
			this.m_endTime = endTime;
			this.LastNormalizedTime = 0f;
			if (!this.AnimationDisabled)
			{
				this.AnimationHandler.Prepare(this);
				this.AnimationHandler.State = UIAnimationHandler.AnimationState.INACTIVE;
			}
		}

		/// <summary>
		/// Applies the end value once; later calls do nothing until the next Prepare.
		/// </summary>
		internal void Finish()
		{
			if (this.AnimationDisabled || this.AnimationHandler.State == UIAnimationHandler.AnimationState.DISABLED)
			{
				return;
			}
			this.OnAboutToPlay();
			this.LastNormalizedTime = 1f;
			// Progress 1 finishes the handler (DISABLED) and fires its end event.
			this.AnimationHandler.Update(1f, this.OnStartEvent, this.OnEndEvent, true);
		}

		private void OnValidate()
		{
			if (!this.AnimationHandler.IsValid(this.Target, this.AnimationType))
			{
				this.AnimationDisabled = true;
			}
		}

		/// <summary>
		/// Same target, property and sub-property as the other animation, and not finished.
		/// </summary>
		private bool IsSimilarPropertyTarget(UIAnimation other, AnimationTargetProperty property, int subProperty)
		{
			return !this.AnimationDisabled && this.AnimationHandler.State != UIAnimationHandler.AnimationState.DISABLED
				&& this.Target == other.Target && this.AnimationHandler.GetTargetPropertyId() == property
				&& this.AnimationHandler.GetTargetSubPropertyId() == subProperty;
		}

		/// <summary>
		/// Started, so it is already writing the property by the given time.
		/// </summary>
		internal bool IsSimilarPropertyTargetBefore(UIAnimation other, float time, AnimationTargetProperty property, int subProperty)
		{
			return this.IsSimilarPropertyTarget(other, property, subProperty) && this.AnimationHandler.State == UIAnimationHandler.AnimationState.ACTIVE;
		}

		/// <summary>
		/// Still writing the property after the given time from now.
		/// </summary>
		internal bool IsSimilarPropertyTargetAfter(UIAnimation other, float time, AnimationTargetProperty property, int subProperty)
		{
			return this.IsSimilarPropertyTarget(other, property, subProperty) && (1f - this.LastNormalizedTime) * this.Duration > time;
		}

		internal bool IsSimilarPropertyTargetPlaying(UIAnimation other, float time, AnimationTargetProperty property, int subProperty)
		{
			return this.IsSimilarPropertyTarget(other, property, subProperty);
		}
	}
}
