using Sh.ServerInteraction;

namespace Sh.Notifications
{
    /// <summary>
    /// The server counted the ad watched for an ads chest: the normal shop's chest counts it (a
    /// festival shop's chest gets its new state with the shop's state); the notification is
    /// confirmed.
    /// </summary>
    public class AdsChestShowNotificationProcessor : INotificationProcessor
    {
        public void Process(Notification notification)
        {
            var adsChest = notification.GetExtension<AdsChestShowNotification>(AdsChestShowNotification.Ext);
            Utils.Log.Logger.Log("AdsChestShowNotificationProcessor.Process shop good " + adsChest.AdsChestShopGoodId);
            var good = ShopManager.GetShop<NormalShop>().GetFirstShopGood(g => g.GetId().AsInt() == adsChest.AdsChestShopGoodId) as AdsChestGoodEntity;
            if (good != null)
            {
                good.OnAdWatched();
            }
            Main.Instance.Session.Notifications.Apply(notification.Id);
        }

        public void Dispose()
        {
        }
    }
}
