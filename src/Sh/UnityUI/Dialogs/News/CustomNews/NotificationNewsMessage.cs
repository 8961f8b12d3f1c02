using Sh.ServerInteraction;

namespace Sh.UnityUI.Dialogs.News.CustomNews
{
    /// <summary>
    /// A news item made from a server notification: received when the notification was made, and
    /// confirmed to the server by its id.
    /// </summary>
    public abstract class NotificationNewsMessage : CustomNewsMessage
    {
        private readonly Notification _notification;

        protected NotificationNewsMessage(Notification notification)
        {
            _notification = notification;
        }

        public override int ReceptionTime => _notification.OperationTime;

        protected int GetNotificationId()
        {
            return _notification.Id;
        }
    }
}
