using UnityEngine;

namespace MelreRen
{
	/// <summary>
	/// How a property feedback reaches its value; Instant sets it at once.
	/// </summary>
	public class PropertyFeedback
	{
		public enum Mode
		{
			Instant
		}

		public Mode FeedbackMode;

		public PropertyFeedback(Mode mode)
		{
			FeedbackMode = mode;
		}
	}

	public class PropertyFeedbackColor : PropertyFeedback
	{
		public Color Color;

		public PropertyFeedbackColor(Mode mode, Color color) : base(mode)
		{
			Color = color;
		}
	}

	/// <summary>
	/// Feedback provider of a UIButton: plays the definition's click animation through the global
	/// animation manager and leaves sound, haptic and custom event to the button.
	/// </summary>
	[AddComponentMenu("MelreRen/UIBehaviours/Graphic Assistant")]
	public class GraphicAssistant : MonoBehaviour, IButtonFeedbackProvider
	{
		public UIButton.FeedbackType GetFeedback()
		{
			return UIButton.FeedbackType.SUCCESS;
		}

		public void PlayFeedback(UIButton.FeedbackDefinition feedback)
		{
			if (UIViewManager.HasInstance())
			{
				UIViewManager.GetInstance().AnimationManager.PlayAnimationSequence(feedback.ClickAnimationSequence, 0);
			}
		}

		public bool PreventFallbackSound(UIButton.FeedbackDefinition feedback) { return false; }
		public bool PreventFallbackHaptic(UIButton.FeedbackDefinition feedback) { return false; }
		public bool PreventFallbackCustomEvent(UIButton.FeedbackDefinition feedback) { return false; }

		// The button stops its click animations itself when hidden, so there is no state to keep here.
		public void VisibleUpdate() { }
		public void OnHidden() { }
	}
}
