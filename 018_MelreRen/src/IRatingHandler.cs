namespace MelreRen
{
	/// <summary>
	/// Every platform handler must provide both members.
	/// </summary>
	public interface IRatingHandler
	{
		void Init();


		void OpenStorePageForRating();
	}
}
