/*
 * Handles a purchased-offer notification by completing the diamond purchase flow and passing the
 * notification to the session's offers.
 */
using Sh.ServerInteraction;

namespace Sh.Notifications
{
    public class OfferPurchasedProcessor : INotificationProcessor
    {
        public void Process(Notification notification)
        {
            ShopManager.DiamondPurchaseCompleted(true);
            Main.Instance.Session.Offers.ProcessPurchased(notification);
        }

        public void Dispose()
        {
        }
    }
}
