using Sh.ServerInteraction;

namespace Sh.Notifications
{
    /// <summary>
    /// A rewarded ad video was watched. Nothing in the client keeps the ads state (see AdVideoCommands): it is logged and confirmed.
    /// </summary>
    public class AdVideoNotificationProcessor : INotificationProcessor
    {
        public void Process(Notification notification)
        {
            Utils.Log.Logger.Log("AdVideoNotificationProcessor.Process " + notification.Id);
            Main.Instance.Session.Notifications.Apply(notification.Id);
        }

        public void Dispose()
        {
        }
    }
}
