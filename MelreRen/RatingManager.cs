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

		public static RatingManager Instance { get; private set; }

		public RatingSaveData RatingSaveData
		{
			get;
			private set;
		}

		public bool HasAlreadyAsked
		{
			get
			{
				return RatingSaveData.HasAlreadyAsked;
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
			GameObject gameObject = new GameObject(nameof(RatingManager));
			DontDestroyOnLoad(gameObject);
			Instance = gameObject.AddComponent<RatingManager>();
		}


		private void Awake()
		{
			RatingSaveData = RatingSaveData.Load();
#if UNITY_ANDROID
			m_ratingHandler = new AndroidRatingHandler(this);
#else
			m_ratingHandler = new GenericRatingHandler();
#endif
			m_ratingHandler.Init();
		}

		public void InitRateRequest(Action<InitializeRatingResult> callback)
		{
			m_ratingHandler.InitializeRating(callback);
		}

		public void TryNativeRateGame(Action<NativeRateGameResult> callback)
		{
			m_ratingHandler.NativeRateGame(result =>
			{
				HandleNativeRateResult(result);
				callback?.Invoke(result);
			});
		}

		private void HandleNativeRateResult(NativeRateGameResult result)
		{
			RatingSaveData.HasAlreadyAsked = true;
			YSRVSaveSystem.Save(RatingSaveData);
			if (result == NativeRateGameResult.Unsupported)
				OnNativeRatingUnsupported?.Invoke();
		}

		public void OpenStorePageForRating()
		{
			m_ratingHandler.OpenStorePageForRating();
		}
	}
}
