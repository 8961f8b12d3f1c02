using Sh.ServerInteraction;

namespace Sh.Notifications
{
    /// <summary>
    /// A reward the server gave without telling the player. The notification carries nothing the client keeps: it is logged and confirmed.
    /// </summary>
    public class SilentServerRewardsProcessor : INotificationProcessor
    {
        public void Process(Notification notification)
        {
            Utils.Log.Logger.Log("SilentServerRewardsProcessor.Process " + notification.Id);
            Main.Instance.Session.Notifications.Apply(notification.Id);
        }

        public void Dispose()
        {
        }
    }
}
