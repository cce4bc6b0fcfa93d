/*
 * Outcomes of setting up rating support and of asking for a native game rating.
 */
namespace MelreRen
{
	public enum InitializeRatingResult
	{
		Success,
		Failed,
		Unsupported
	}

	public enum NativeRateGameResult
	{
		Success,
		Failed,
		Unsupported
	}
}
