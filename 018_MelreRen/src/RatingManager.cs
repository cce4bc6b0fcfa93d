using System;
using UnityEngine;

namespace MelreRen
{
	public class RatingManager : MonoBehaviour
	{
		/// <summary>
		/// Held through the interface so Android and other platforms share the same calls.
		/// </summary>
		private IRatingHandler m_ratingHandler;

		public RatingSaveData RatingSaveData
		{
			get;
			private set;
		}

		public bool HasAlreadyAsked
		{
			get
			{
				return default;
			}
		}

		/// <summary>
		/// A settable action, so any caller can replace the handler that others assigned.
		/// </summary>
		public Action OnNativeRatingUnsupported
		{
			get;
			set;
		}

		/// <summary>
		/// Unity calls this static method on its own at startup, so it runs without any
		/// RatingManager placed in a scene.
		/// </summary>
		[RuntimeInitializeOnLoadMethod]
		private static void RunOnStart()
		{
		}


		private void Awake()
		{
		}

		public void InitRateRequest(Action<InitializeRatingResult> callback)
		{
		}

		public void TryNativeRateGame(Action<NativeRateGameResult> callback)
		{
		}

		private void HandleNativeRateResult(NativeRateGameResult result)
		{
		}

		public void OpenStorePageForRating()
		{
		}
	}
}
