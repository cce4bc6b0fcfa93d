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

		/// <summary>
		/// The Play Review request is asynchronous; the operation is kept so its result can be read
		/// after it completes.
		/// </summary>
		private PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode> m_requestFlowOperation;

		/// <summary>
		/// The review flow can only be launched with the info returned by the request.
		/// </summary>
		private PlayReviewInfo m_playReviewInfo;

		public void Init()
		{
		}


		public void InitializeRating(Action<InitializeRatingResult> callback)
		{
		}

		private IEnumerator InitializeRatingRoutine(Action<InitializeRatingResult> callback)
		{
			return null;
		}

		public void NativeRateGame(Action<NativeRateGameResult> callback)
		{
		}

		/// <summary>
		/// Public and returning IEnumerator, so a caller must run it as a coroutine for it to take
		/// effect.
		/// </summary>
		public IEnumerator RateRoutine(Action<NativeRateGameResult> callback)
		{
			return null;
		}

		public void OpenStorePageForRating()
		{
		}
	}
}
