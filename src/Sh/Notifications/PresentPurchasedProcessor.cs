/*
 * Handles a notification for a present bought for real money. The present's settings are looked up
 * by id; when they are found, the pending diamond purchase completes, the present joins the
 * reserved ones and the notification is confirmed.
 */
using Sh.ServerInteraction;

namespace Sh.Notifications
{
    /// <summary>
    /// A present bought for real money is kept in reserve until it is sent.
    /// </summary>
    public class PresentPurchasedProcessor : INotificationProcessor
    {
        public void Process(Notification notification)
        {
            var presentId = notification.GetExtension<PresentPurchasedNotification>(PresentPurchasedNotification.Ext).PresentId;
            var present = DataHelper.Presents.GetPresent(presentId);
            // An unknown id is only logged: the purchase is not completed and the notification
            // stays unconfirmed.
            if (present == null)
            {
                Utils.Log.Logger.Error("PresentPurchasedProcessor.Process unknown present " + presentId);
                return;
            }

            ShopManager.DiamondPurchaseCompleted(true);
            Main.Instance.Session.Presents.AddReservedPresentInRuntime(present);
            Main.Instance.Session.Notifications.Apply(notification.Id);
        }

        public void Dispose()
        {
        }
    }
}
