/*
 * Declares the rating operations each platform handler implements, with results delivered through
 * callbacks.
 */
namespace MelreRen
{
	public interface IRatingHandler
	{
		void Init();

		void InitializeRating(System.Action<InitializeRatingResult> callback);

		void NativeRateGame(System.Action<NativeRateGameResult> callback);

		void OpenStorePageForRating();
	}
}
