using UnityEngine;

namespace MelreRen
{
	public interface IButtonFeedbackProvider
	{
		UIButton.FeedbackType GetFeedback();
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
