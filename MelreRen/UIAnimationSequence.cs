using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MelreRen
{
	/// <summary>
	/// Sequence of animations which can be played with easing and delay
	/// </summary>
	[Serializable]
	public class UIAnimationSequence
	{
		public List<UIAnimation> Animations = new List<UIAnimation>();
		/// <summary>
		/// Must stay positive because durations divide by it.
		/// </summary>
		[Min(0.001f)]
		public float SpeedScale = 1f;

		public float PlayTime { get; private set; }
		public bool IsPlaying { get; private set; }
		public bool IsLooping { get; private set; }

		private float m_lastPlayTime;
		private bool m_stateSaved;
		private float m_endTime;

		/// <summary>
		/// The view and play mode the sequence was made for.
		/// </summary>
		public UIView UIView { get; set; }
		public Mode PlayMode { get; set; }

		public enum Mode
		{
			SEQUENCE
		}

		/// <summary>
		/// How far the current play is, from 0 to 1.
		/// </summary>
		public float Progress => m_endTime > 0f ? Mathf.Clamp01(PlayTime / m_endTime) : 1f;

		/// <summary>
		/// Get the duration of the sequence with or without taking speed scale into account
		/// </summary>
		/// <param name="withSpeedScale"></param>
		/// <returns></returns>
		public float GetSequenceDuration(bool withSpeedScale)
		{
			// An empty list gives 0, so Update finishes the sequence on its first call.
			float duration = 0.0f;
			foreach (UIAnimation animation in Animations)
			{
				// The longest Delay + Duration wins, e.g. delays 0 and 0.5 with durations 1 and 1
				// give 1.5; divided by SpeedScale 2 it gives 0.75.
				duration = Mathf.Max(duration, animation.Delay + animation.Duration);
			}

			return duration / (withSpeedScale ? SpeedScale : 1.0f);
		}

		/// <summary>
		/// The delay of the animation before index, its own relative delay included; 0 for the first.
		/// </summary>
		internal float GetPreviousDelay(int index)
		{
			return index > 0 ? Animations[index - 1].GetDelay(this, index - 1) : 0f;
		}

		/// <summary>
		/// Start playing the sequence (for internal use only)
		/// </summary>
		/// <param name="delay"></param>
		internal void Play(float delay = 0.0f)
		{
			foreach (UIAnimation animation in Animations)
			{
				// State is saved only on the first start; later restarts reuse it, so loops and
				// replays restore the pre-animation values.
				if (!m_stateSaved)
				{
					animation.SaveState();
				}
				// End times use PlayTime, which is 0 after Stop and at the start of each loop cycle.
				animation.Prepare(PlayTime, PlayTime + delay + animation.Delay + animation.Duration);
			}

			// The length check uses the same delay as the animations' end times.
			m_endTime = PlayTime + delay + GetSequenceDuration(false);
			m_lastPlayTime = Time.time;
			IsLooping = false;
			IsPlaying = true;
			m_stateSaved = true;
		}

		/// <summary>
		/// Start playing the sequence in a looping fashion(for internal use only)
		/// </summary>
		/// <param name="delay"></param>
		internal void Loop(float delay = 0.0f)
		{
			foreach (UIAnimation animation in Animations)
			{
				if (!m_stateSaved)
				{
					animation.SaveState();
				}
				animation.Prepare(PlayTime, PlayTime + delay + animation.Delay + animation.Duration);
			}

			m_endTime = PlayTime + delay + GetSequenceDuration(false);
			m_lastPlayTime = Time.time;
			IsLooping = true;
			IsPlaying = true;
			m_stateSaved = true;
		}

		/// <summary>
		/// Stop playing the sequence (for internal use only)
		/// </summary>
		/// <param name="restoreState"></param>
		internal void Stop(bool restoreState = true)
		{
			// Clearing PlayTime here means the next Play starts animations from zero.
			IsLooping = false;
			IsPlaying = false;
			PlayTime = 0.0f;
			m_lastPlayTime = 0.0f;

			// Without a saved state there is nothing meaningful to restore.
			if (m_stateSaved)
			{
				if (restoreState)
				{
					RestoreState();
				}
			}
		}

		/// <summary>
		/// Restore the original state of all UI elements in the sequence
		/// </summary>
		public void RestoreState()
		{
			foreach (UIAnimation animation in Animations)
			{
				animation.RestoreState();
			}
		}

		/// <summary>
		/// If sequence if currently playing, makes it stop after it finish its current or next cycle
		/// </summary>
		public void SetNotLooping()
		{
			IsLooping = false;
		}

		/// <summary>
		/// Update the sequence state (for internal use only)
		/// </summary>
		/// <returns></returns>
		internal bool Update()
		{
			if (IsPlaying)
			{
				float timePassed = Time.time - m_lastPlayTime;

				m_lastPlayTime = Time.time;
				// Time.time is scaled game time, so the sequence follows Time.timeScale as well as
				// SpeedScale.
				PlayTime += timePassed * SpeedScale;

				// if any animation is not finished; PlayTime and m_endTime are both in unscaled
				// durations, since PlayTime already advances by SpeedScale
				if (PlayTime < m_endTime)
				{
					foreach (UIAnimation animation in Animations)
					{
						if (!animation.Update(PlayTime))
						{
							// Finish applies the end value once; the calls on later frames, while
							// the rest of the sequence runs, do nothing.
							animation.Finish();
						}
					}
					return true;
				}
				else
				{
					// all animations are finished
					foreach (UIAnimation animation in Animations)
					{
						animation.Finish();
					}

					// if looping, start animations again
					if (IsLooping)
					{
						// The next cycle starts at time 0, with PlayTime keeping only the overshoot,
						// e.g. 1.6 after an end of 1.5 gives 0.1 into the new cycle.
						PlayTime -= m_endTime;
						Loop(-PlayTime);
						return true;
					}
				}
			}

			// all animations are done playing right now
			Stop(false);
			return false;
		}

		/// <summary>
		/// Check whether the given animation has the same property type and sub property type and overlap after the given delay
		/// </summary>
		/// <param name="targetAnimation"></param>
		/// <param name="time"></param>
		/// <param name="property"></param>
		/// <param name="subProperty"></param>
		/// <returns></returns>
		internal bool IsSimilarPropertyTargetBefore(UIAnimation targetAnimation, float time, AnimationTargetProperty property, int subProperty)
		{
			foreach (UIAnimation animation in Animations)
			{
				if (animation.IsSimilarPropertyTargetBefore(targetAnimation, time, property, subProperty))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Check whether the given animation has the same property type and sub property type and overlap after the given delay
		/// </summary>
		/// <param name="targetAnimation"></param>
		/// <param name="time"></param>
		/// <param name="property"></param>
		/// <param name="subProperty"></param>
		/// <returns></returns>
		internal bool IsSimilarPropertyTargetAfter(UIAnimation targetAnimation, float time, AnimationTargetProperty property, int subProperty)
		{
			foreach (UIAnimation animation in Animations)
			{
				if (animation.IsSimilarPropertyTargetAfter(targetAnimation, time, property, subProperty))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Check whether the given animation has the same property type and sub property type and overlap with a currently playing animation
		/// </summary>
		/// <param name="targetAnimation"></param>
		/// <param name="time"></param>
		/// <param name="property"></param>
		/// <param name="subProperty"></param>
		/// <returns></returns>
		internal bool IsSimilarPropertyTargetPlaying(UIAnimation targetAnimation, float time, AnimationTargetProperty property, int subProperty)
		{
			foreach (UIAnimation animation in Animations)
			{
				if (animation.IsSimilarPropertyTargetPlaying(targetAnimation, time, property, subProperty))
				{
					return true;
				}
			}

			return false;
		}

	}
}
