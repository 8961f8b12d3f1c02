using System.Collections.Generic;
using Sh.Settings;

namespace Sh.ServerInteraction
{
    /// <summary>
    /// A payment the server confirmed (diamonds bought in the store, or a bonus): its rewards go
    /// into the location, the notification is applied, and a store purchase in progress completes.
    /// </summary>
    public static class PaymentCommand
    {
        public static void Process(Notification notification)
        {
            var payment = notification.GetExtension(PaymentNotification.Ext);
            RewardsManager.GiveWithoutCheck(payment.RewardsList);
            NotificationCommand.Apply(notification.Id);
            if (notification.Type == Notification.Types.NotificationType.DIAMOND_PAYMENT)
            {
                ShopManager.DiamondPurchaseCompleted(true);
            }

            PlayDiamondsAnimation(null, payment.RewardsList);
        }

        /// <summary>
        /// The rewards fly to the main screen's counters.
        /// </summary>
        public static void PlayDiamondsAnimation(IShopGoodEntity shopGood, IList<Reward> rewards)
        {
            if (Game.Instance == null || Game.Instance.GetMainScreen() == null)
            {
                return;
            }

            RewardsManager.PlayEffects(Game.Instance.GetMainScreen().gameObject, rewards);
        }
    }
}
