/*
 * Runs the Google Play in-app review flow in coroutines on a host MonoBehaviour. InitializeRating
 * requests review info and stores it, and NativeRateGame launches the review with it, requesting
 * it first when none is stored. Init must run first, as both use the review manager it creates.
 */
using Google.Play.Common;
using Google.Play.Review;
using System;
using System.Collections;
using UnityEngine;

namespace MelreRen
{
	public class AndroidRatingHandler : IRatingHandler
	{
		private ReviewManager m_reviewManager;

		private PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode> m_requestFlowOperation;

		private PlayReviewInfo m_playReviewInfo;

		/// <summary>
		/// The handler is not a MonoBehaviour, so its routines run on this host.
		/// </summary>
		private readonly MonoBehaviour m_coroutineHost;

		/// <summary>
		/// Needs a live MonoBehaviour, since every request and launch runs as a coroutine on it.
		/// </summary>
		public AndroidRatingHandler(MonoBehaviour coroutineHost)
		{
			m_coroutineHost = coroutineHost;
		}

		public void Init()
		{
			m_reviewManager = new ReviewManager();
		}


		public void InitializeRating(Action<InitializeRatingResult> callback)
		{
			m_coroutineHost.StartCoroutine(InitializeRatingRoutine(callback));
		}

		private IEnumerator InitializeRatingRoutine(Action<InitializeRatingResult> callback)
		{
			m_requestFlowOperation = m_reviewManager.RequestReviewFlow();
			yield return m_requestFlowOperation;
			// On error the callback gets Failed and the stored review info is left unchanged.
			if (m_requestFlowOperation.Error != ReviewErrorCode.NoError)
			{
				callback?.Invoke(InitializeRatingResult.Failed);
				yield break;
			}
			m_playReviewInfo = m_requestFlowOperation.GetResult();
			callback?.Invoke(InitializeRatingResult.Success);
		}

		public void NativeRateGame(Action<NativeRateGameResult> callback)
		{
			m_coroutineHost.StartCoroutine(RateRoutine(callback));
		}

		public IEnumerator RateRoutine(Action<NativeRateGameResult> callback)
		{
			if (m_playReviewInfo == null)
			{
				// Requests inline with no callback, so only whether review info got stored decides
				// success.
				yield return InitializeRatingRoutine(null);
				if (m_playReviewInfo == null)
				{
					callback?.Invoke(NativeRateGameResult.Failed);
					yield break;
				}
			}
			var launchFlowOperation = m_reviewManager.LaunchReviewFlow(m_playReviewInfo);
			yield return launchFlowOperation;
			// The review info can only be used for one launch.
			m_playReviewInfo = null;
			callback?.Invoke(launchFlowOperation.Error == ReviewErrorCode.NoError ? NativeRateGameResult.Success : NativeRateGameResult.Failed);
		}

		public void OpenStorePageForRating()
		{
			// Opens the Play store listing for this app's package identifier.
			Application.OpenURL("market://details?id=" + Application.identifier);
		}
	}
}
