/*
 * Declares the kinds of analytics event; a UI button press is the only one.
 */
namespace MelreRen.Analytics
{
	public enum AnalyticsEventType
	{
		UI_BUTTON_PRESSED
	}
}
