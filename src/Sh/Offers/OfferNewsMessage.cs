/*
 * Turns a bought offer and its server notification into a news entry whose header, text and image
 * come from the offer's display news settings. Rewards are collected through the session's offers,
 * which apply the offer with this notification. When the offer was already applied,
 * RewardWasClaimed starts true, so collecting does nothing. The read flag is stored under a key
 * built from the notification id and is deleted when the message is removed.
 */
using System.Collections.Generic;
using Sh.News;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI;

namespace Sh.Offers
{
    /// <summary>
    /// The news of a bought offer, from the offer's news settings: its rewards are collected here
    /// unless the offer was already applied on purchase. Read state is kept per account.
    /// </summary>
    public class OfferNewsMessage : INewsMessage
    {
        private readonly Offer _offer;
        private readonly Notification _notification;
        private readonly INotificationMessageTrigger _trigger;

        /// <summary>
        /// With offerWasApplied true the message has nothing to collect, so IsValuable is false and
        /// ShowWindowIfNeeded opens nothing.
        /// </summary>
        public OfferNewsMessage(Offer offer, Notification notification, bool offerWasApplied)
        {
            _offer = offer;
            _notification = notification;
            RewardWasClaimed = offerWasApplied;
            // Loaded from account-dependent storage with false as the default; for notification id
            // 42 the key is "offer_news_42".
            WasRead = SharedData.AccountDependent.LoadBool(WasReadKey, false);
            // Built once, so GetNotificationMessageTrigger hands out the same trigger on every
            // call.
            _trigger = new NotificationMessageController.NewsTrigger(this);
        }

        private NewsMessage NewsSettings => _offer.Settings.Display.NewsMessage;

        private string WasReadKey => "offer_news_" + _notification.Id;

        public int ReceptionTime => _notification.OperationTime;

        public string LocalizedHeader => Localization.Get(NewsSettings.Title, _offer.GetOptionalTextParams());

        public string LocalizedText => Localization.Get(NewsSettings.Description, _offer.GetOptionalTextParams());

        public IList<Reward> Rewards => _offer.GetRewardsForUi(true);

        public bool RewardWasClaimed { get; private set; }

        public string Image => NewsSettings.Image;

        public bool WasRead { get; private set; }

        /// <summary>
        /// Offer news never expires: IsExpired is false and GetLeftTimeToExpire is 0.
        /// </summary>
        public bool CanExpireByTime => false;

        public string NpcImage => string.Empty;

        public string MessageBackPicture => string.Empty;

        /// <summary>
        /// Valuable while its rewards wait to be collected.
        /// </summary>
        public bool IsValuable()
        {
            return !RewardWasClaimed;
        }

        public bool IsExpired()
        {
            return false;
        }

        public bool HasFacebookLink()
        {
            return false;
        }

        public void OpenFacebook()
        {
        }

        public bool HasVkLink()
        {
            return false;
        }

        public void OpenVk()
        {
        }

        public int GetLeftTimeToExpire()
        {
            return 0;
        }

        public void SetWasRead()
        {
            WasRead = true;
            SharedData.AccountDependent.SaveBool(WasReadKey, true);
        }

        /// <summary>
        /// Applies the offer, which gives its rewards, once.
        /// </summary>
        public void CollectRewards()
        {
            if (RewardWasClaimed)
            {
                return;
            }

            // Set before ApplyOffer, so a second call, even one made while applying, returns early
            // instead of applying the offer twice.
            RewardWasClaimed = true;
            Main.Instance.Session.Offers.ApplyOffer(_offer, _notification);
        }

        public INotificationMessageTrigger GetNotificationMessageTrigger()
        {
            return _trigger;
        }

        public bool ShouldBeDisplayedInAdvancedContent()
        {
            return false;
        }

        public void OnRemove()
        {
            // Drops the saved read flag so storage keeps no key for a message that has left the
            // list.
            SharedData.AccountDependent.Delete(WasReadKey);
        }

        public void OnShow()
        {
        }

        /// <summary>
        /// Rewards still to collect open the news, where the player collects them.
        /// </summary>
        public void ShowWindowIfNeeded()
        {
            if (!RewardWasClaimed && Game.LocationExists())
            {
                Game.Instance.Location.News.ShowNews();
            }
        }
    }
}
