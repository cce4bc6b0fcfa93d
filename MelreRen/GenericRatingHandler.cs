/*
 * Fallback for platforms without a native review: both rating calls report Unsupported at once,
 * while Init and the store page do nothing.
 */
using System;

namespace MelreRen
{
	public class GenericRatingHandler : IRatingHandler
	{
		public void Init()
		{
		}

		public void InitializeRating(Action<InitializeRatingResult> callback)
		{
			callback?.Invoke(InitializeRatingResult.Unsupported);
		}

		public void NativeRateGame(Action<NativeRateGameResult> callback)
		{
			callback?.Invoke(NativeRateGameResult.Unsupported);
		}

		public void OpenStorePageForRating()
		{
		}
	}
}
