/*
 * Receiver contract for design events, with or without a float value.
 */
namespace MelreRen
{
    public interface IAnalyticsHandler
    {
        void TrackDesignEvent(string eventName);
        void TrackDesignEvent(string eventName, float data);
    }
}
