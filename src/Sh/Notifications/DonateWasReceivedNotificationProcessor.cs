using Sh.ServerInteraction;

namespace Sh.Notifications
{
    /// <summary>
    /// A clan member's donation reached the player. The notification carries nothing the client keeps: it is logged and confirmed.
    /// </summary>
    public class DonateWasReceivedNotificationProcessor : INotificationProcessor
    {
        public void Process(Notification notification)
        {
            Utils.Log.Logger.Log("DonateWasReceivedNotificationProcessor.Process " + notification.Id);
            Main.Instance.Session.Notifications.Apply(notification.Id);
        }

        public void Dispose()
        {
        }
    }
}
