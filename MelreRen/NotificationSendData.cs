/*
 * Passed to a handler's ScheduleNotification; the constructor fixes title and text, while the icon
 * fields stay null unless assigned afterwards.
 */
namespace MelreRen
{
    public struct NotificationSendData
    {
        public string smallIcon;
        public string largeIcon;

        public string title { get; }

        public string text { get; }

        public NotificationSendData(string title, string text)
        {
            this.smallIcon = null;
            this.largeIcon = null;

            this.title = title;


            this.text = text;
        }
    }
}
