namespace MelreRen
{
	/// <summary>
	/// Data the framework hands a view when it registers under its name.
	/// </summary>
	public class UIFrameworkData
	{
		public static readonly UIFrameworkData EmptyData = new UIFrameworkData();
	}

	/// <summary>
	/// Put on a view to act once the view manager has registered that instance.
	/// </summary>
	public interface IViewRegistrationPostprocessor
	{
		void OnRegisteredViewInstance();
	}
}
