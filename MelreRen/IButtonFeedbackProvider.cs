using UnityEngine;

namespace MelreRen
{
	public interface IButtonFeedbackProvider
	{
		UIButton.FeedbackType GetFeedback();
		void PlayFeedback(UIButton.FeedbackDefinition feedback);
		/// <summary>
		/// True when the provider plays that channel itself, so the button skips its own.
		/// </summary>
		bool PreventFallbackSound(UIButton.FeedbackDefinition feedback);
		bool PreventFallbackHaptic(UIButton.FeedbackDefinition feedback);
		bool PreventFallbackCustomEvent(UIButton.FeedbackDefinition feedback);
		void VisibleUpdate();
		void OnHidden();
	}

	internal enum PunchMode
	{
		/// <summary>
		/// ADD and TO select between adding to the current value and moving to a target value.
		/// </summary>
		ADD,
		TO
	}
}
