using Sh.ServerInteraction;

namespace Sh.Notifications
{
    /// <summary>
    /// A shop good bought for real money was paid: the pending store purchase is completed.
    /// </summary>
    public class RealShopGoodPurchasedProcessor : INotificationProcessor
    {
        public void Process(Notification notification)
        {
            ShopManager.DiamondPurchaseCompleted(true);
            Main.Instance.Session.Notifications.Apply(notification.Id);
        }

        public void Dispose()
        {
        }
    }
}
