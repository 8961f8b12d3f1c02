using Sh.ServerInteraction;
using Sh.UnityUI;

namespace Sh.Notifications
{
    /// <summary>
    /// Gifts sent to friends earned their reward: the dialog tells the player, and the
    /// notification is confirmed.
    /// </summary>
    public class FriendsGiftsRewardProcessor : INotificationProcessor
    {
        public void Process(Notification notification)
        {
            Main.Instance.GuiManager.ShowDialog<FriendsGiftsDialog>().Init(Main.Instance.Session.GiftsManager.SentGiftsForReward);
            Main.Instance.Session.Notifications.Apply(notification.Id);
        }

        public void Dispose()
        {
        }
    }
}
