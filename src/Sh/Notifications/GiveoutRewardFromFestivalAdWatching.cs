using Sh.ServerInteraction;

namespace Sh.Notifications
{
    /// <summary>
    /// The server counted a watched festival ad: the festivals give out its reward.
    /// </summary>
    public class GiveoutRewardFromFestivalAdWatching : INotificationProcessor
    {
        public void Process(Notification notification)
        {
            Main.Instance.Session.Festival.ProcessAdWatching(notification.GetExtension<ShowFestivalAdsNotification>(ShowFestivalAdsNotification.Ext));
            Main.Instance.Session.Notifications.Apply(notification.Id);
        }

        public void Dispose()
        {
        }
    }
}
