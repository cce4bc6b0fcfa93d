using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelreRen
{
	/// <summary>
	/// Manager which launches and updates animations
	/// </summary>
	[AddComponentMenu("MelreRen/UIDesign/Animation/Animation Manager")]
	public class UIAnimationManager : MonoBehaviour
	{
		/// <summary>
		/// All the animations being played and their settings
		/// </summary>
		public List<UIAnimationSequenceEntry> m_playingAnimationSequences = new List<UIAnimationSequenceEntry>();
		/// <summary>
		/// All the animations which needs to be removed after update
		/// </summary>
		public List<UIAnimationSequenceEntry> m_finishedAnimationsSequences = new List<UIAnimationSequenceEntry>();

		/// <summary>
		/// Play a new animation sequence
		/// </summary>
		/// <param name="sequence"></param>
		/// <param name="priority"></param>
		/// <param name="delay"></param>
		/// <param name="onFinished"></param>
		/// <param name="conflict"></param>
		public void PlayAnimationSequence(UIAnimationSequence sequence, int priority, float delay = 0.0f, Action onFinished = null, AnimationConflictMode conflict = AnimationConflictMode.KILL_IF_CURRENTLY_PLAYING)
		{
			// verify the sequence specified is not currently playing, if it is, kill it (could try remaking it from current position in the future)
			if (sequence.IsPlaying)
			{
				// Stopping restores the saved state, so the replayed sequence starts from the
				// original values rather than mid-animation.
				sequence.Stop();
				m_playingAnimationSequences.RemoveAll(o => o.Sequence == sequence);
			}

			// verify conditions for possible conflict modes
			switch (conflict)
			{
				case AnimationConflictMode.KILL_IF_CURRENTLY_PLAYING:
					foreach (UIAnimation animation in sequence.Animations)
					{
						// Walks backwards so RemoveAt does not skip entries, and stops every
						// sequence playing the same property.
						for (int i = m_playingAnimationSequences.Count - 1; i >= 0; i--)
						{
							UIAnimationSequenceEntry entry = m_playingAnimationSequences[i];

							if (entry.Sequence.IsSimilarPropertyTargetPlaying(animation, 0, animation.AnimationHandler.GetTargetPropertyId(), animation.AnimationHandler.GetTargetSubPropertyId()))
							{
								entry.Sequence.Stop();
								m_playingAnimationSequences.RemoveAt(i);
							}
						}
					}
					break;
				case AnimationConflictMode.KILL_IF_PLAYING_AFTER:
					foreach (UIAnimation animation in sequence.Animations)
					{
						for (int i = m_playingAnimationSequences.Count - 1; i >= 0; i--)
						{
							UIAnimationSequenceEntry entry = m_playingAnimationSequences[i];
							// Here only entries of equal or higher priority are candidates for
							// removal.
							if (entry.Priority < priority)
								continue;

							if (entry.Sequence.IsSimilarPropertyTargetAfter(animation, delay, animation.AnimationHandler.GetTargetPropertyId(), animation.AnimationHandler.GetTargetSubPropertyId()))
							{
								entry.Sequence.Stop();
								m_playingAnimationSequences.RemoveAt(i);
							}
						}
					}
					break;
				case AnimationConflictMode.KILL_IF_PLAYING_BEFORE:
					foreach (UIAnimation animation in sequence.Animations)
					{
						for (int i = m_playingAnimationSequences.Count - 1; i >= 0; i--)
						{
							UIAnimationSequenceEntry entry = m_playingAnimationSequences[i];
							// Here only entries of equal or lower priority are candidates for
							// removal.
							if (entry.Priority > priority)
								continue;

							if (entry.Sequence.IsSimilarPropertyTargetBefore(animation, 0, animation.AnimationHandler.GetTargetPropertyId(), animation.AnimationHandler.GetTargetSubPropertyId()))
							{
								entry.Sequence.Stop();
								m_playingAnimationSequences.RemoveAt(i);
							}
						}
					}
					break;
			}

			// start the sequence
			sequence.Play(delay);

			// store the sequence and its data for later update
			m_playingAnimationSequences.Add(new UIAnimationSequenceEntry()
			{
				Sequence = sequence,
				OnFinished = onFinished,
				Priority = priority,
				ConflictMode = conflict,
			});
		}

		/// <summary>
		/// Play a new animation which will repeat until stopped
		/// </summary>
		/// <param name="sequence"></param>
		/// <param name="priority"></param>
		/// <param name="delay"></param>
		/// <param name="conflict"></param>
		public void LoopAnimationSequence(UIAnimationSequence sequence, int priority, float delay = 0.0f, AnimationConflictMode conflict = AnimationConflictMode.KILL_IF_CURRENTLY_PLAYING)
		{
			// verify the sequence specified is not currently playing, if it is, kill it (could try remaking it from current position in the future)
			if (sequence.IsPlaying)
			{
				sequence.Stop();
				m_playingAnimationSequences.RemoveAll(o => o.Sequence == sequence);
			}

			// start the sequence
			sequence.Loop(delay);

			// store the sequence and its data for later update
			m_playingAnimationSequences.Add(new UIAnimationSequenceEntry()
			{
				Sequence = sequence,
				OnFinished = null,
				Priority = priority,
				ConflictMode = conflict,
			});
		}

		/// <summary>
		/// Stop a currently playing animation sequence
		/// </summary>
		/// <param name="sequence"></param>
		public void StopAnimationSequence(UIAnimationSequence sequence)
		{
			// Only clears looping; the sequence ends at the end of its current cycle and is
			// removed in LateUpdate.
			if (sequence.IsPlaying)
			{
				sequence.SetNotLooping();
			}
		}

		/// <summary>
		/// Stop all playing animation sequences
		/// </summary>
		public void StopAllAnimationSequence()
		{
			for (int i = m_playingAnimationSequences.Count - 1; i >= 0; i--)
			{
				UIAnimationSequenceEntry entry = m_playingAnimationSequences[i];
				if (entry.Sequence.IsPlaying)
				{
					entry.Sequence.SetNotLooping();
				}
			}
		}

		/// <summary>
		/// Change the priority of a playing animation sequence
		/// </summary>
		/// <param name="sequence"></param>
		/// <param name="newPriority"></param>
		public void ChangeAnimationPriority(UIAnimationSequence sequence, int newPriority)
		{
			for (int i = m_playingAnimationSequences.Count - 1; i >= 0; i--)
			{
				UIAnimationSequenceEntry entry = m_playingAnimationSequences[i];
				if (entry.Sequence == sequence)
				{
					// The entry is a struct, so the changed copy must be written back into the
					// list.
					entry.Priority = newPriority;
					m_playingAnimationSequences[i] = entry;
					return;
				}
			}
		}

		/// <summary>
		/// Runs in LateUpdate so animated values override changes made in Update this frame; time
		/// still advances while hidden, so PlayTime catches up on the next visible frame.
		/// </summary>
		void LateUpdate()
		{
			// if UI is not currently hidden
			if (!UIViewManager.HasInstance() || !UIViewManager.GetInstance().HasFullyHidden())
			{
				// update animations
				if (m_playingAnimationSequences.Count > 0)
				{
					// update all the sequences
					for (int i = m_playingAnimationSequences.Count - 1; i >= 0; i--)
					{
						UIAnimationSequenceEntry entry = m_playingAnimationSequences[i];
						// update animation, if finished
						if (!entry.Sequence.Update())
						{
							// Finished entries are collected instead of removed, so the backwards
							// loop keeps valid indices.
							m_finishedAnimationsSequences.Add(entry);
						}
					}

					// invoke potential events of animations which finished
					for (int i = m_finishedAnimationsSequences.Count - 1; i >= 0; i--)
					{
						UIAnimationSequenceEntry entry = m_finishedAnimationsSequences[i];
						m_finishedAnimationsSequences.RemoveAt(i);
						m_playingAnimationSequences.Remove(entry);
						// A sequence restarted since it finished stays playing; its stale entry is
						// dropped without a callback, as the restart added its own.
						if (entry.Sequence.IsPlaying)
							continue;
						// Invoked after removal, so a callback that plays the same sequence again
						// adds a fresh entry.
						entry.OnFinished?.Invoke();
					}
				}
			}
		}

		/// <summary>
		/// Conflict modes
		/// KILL_IF_CURRENTLY_PLAYING: regardless of priority, kills all animation sequences playing which have the same animation (Type + TargetId)
		/// KILL_IF_PLAYING_AFTER: kills all animation sequences playing which have the same animation (Type + TargetId)
		/// KILL_IF_PLAYING_BEFORE: kills all animation sequences playing which have the same animation (Type + TargetId)
		/// </summary>
		public enum AnimationConflictMode
		{
			KILL_IF_CURRENTLY_PLAYING,
			KILL_IF_PLAYING_BEFORE,
			KILL_IF_PLAYING_AFTER,
		}

		/// <summary>
		/// Stores all data necessary to keep track of an animation sequence being played
		/// </summary>
		public struct UIAnimationSequenceEntry
		{
			/// <summary>
			/// Sequence played
			/// </summary>
			public UIAnimationSequence Sequence;

			/// <summary>
			/// Action to be called when the animation finishes (only called if not in a looping sequence)
			/// </summary>
			public Action OnFinished;

			/// <summary>
			/// Priority of the animation, needed when a new animation sequence is played to determine if it should be killed or not.
			/// Low priority animations will be killed before higher priority animations
			/// </summary>
			public int Priority;

			/// <summary>
			/// Conflict rule when a new sequence is created that specified this sequence has to be killed
			/// </summary>
			public AnimationConflictMode ConflictMode;
		}
	}
}
