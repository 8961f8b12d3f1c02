/*
 * Turns a server notification into a news message through a constructor delegate chosen at
 * creation, then hands the message to the shared news aggregator. Most static constructors read
 * the notification's typed extension and wrap it, together with the notification, in a matching
 * news message class. The tourney constructor also picks a message template from the extension's
 * data. It builds its reward list lazily in a closure, so the list is assembled only when the news
 * message asks for it.
 */
using System.Collections.Generic;
using Sh.News;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.Dialogs.News;
using Sh.UnityUI.Dialogs.News.CustomNews;
using Sh.UnityUI.Dialogs.News.TopAwards;
using System.Linq;

namespace Sh.Notifications
{
    public class NotificationToNewsProcessor : INotificationProcessor
    {
        /// <summary>
        /// Destination for every message this processor builds; the manager passes the same
        /// aggregator to all of its news processors.
        /// </summary>
        private readonly CustomNewsAggregator _adapter;
        /// <summary>
        /// Decides which news message class a notification becomes; the processor itself never
        /// looks at the notification type.
        /// </summary>
        private readonly NewsConstructor _newsConstructor;

        public NotificationToNewsProcessor(CustomNewsAggregator adapter, NewsConstructor newsConstructor)
        {
            _adapter = adapter;
            _newsConstructor = newsConstructor;
        }

        /// <summary>
        /// No filtering or null check: whatever the constructor returns is added to the aggregator.
        /// </summary>
        public void Process(Notification notification)
        {
            _adapter.Add(_newsConstructor(notification));
        }

        /// <summary>
        /// Signature that every static constructor below matches, so each one can be passed as a
        /// method group.
        /// </summary>
        public delegate INewsMessage NewsConstructor(Notification notification);

        public static INewsMessage JoinClanDeclinedConstructor(Notification notification)
        {
            return new JoinToClanRequestCancelledNewsMessage(notification, notification.GetExtension<JoinClanRequestDeclinedNotification>(JoinClanRequestDeclinedNotification.Ext));
        }

        public static INewsMessage KickedFromClanConstructor(Notification notification)
        {
            return new KickedFromClanNewsMessage(notification, notification.GetExtension<KickedFromClanNotification>(KickedFromClanNotification.Ext));
        }

        public static INewsMessage InviteToClanConstructor(Notification notification)
        {
            return new InviteToClanNewsMessage(notification, notification.GetExtension<InviteToClanNotification>(InviteToClanNotification.Ext));
        }

        /// <summary>
        /// Needs no extension; the manager reuses this one constructor for TOP_AWARD,
        /// TRAIN_FINISHED and NEW_PVP_POINT.
        /// </summary>
        public static INewsMessage TopAwardsContructor(Notification notification)
        {
            return new TopAwardsNewsMessage(notification);
        }

        public static INewsMessage PlayerIsBackConstructor(Notification notification)
        {
            return new PlayerIsBackNewsMessage(notification, notification.GetExtension<PlayerBackNotification>(PlayerBackNotification.Ext));
        }

        public static INewsMessage TourneyRewardsConstructor(Notification notification)
        {
            var concreteExtension = notification.GetExtension<TourneyRewardsNotification>(TourneyRewardsNotification.Ext);
            
            // A special chest overrides the place check. Otherwise, places up to 3 (including 0 or
            // negative values) get the winner message. Place 5 with two rewards gets the default
            // message, and place 5 with an empty rewards list gets the no-reward message.
            NewsMessage newsMessage = concreteExtension.HasSpecialChestReward
                ? DataHelper.Tourney.SuperPrizeRewardMessage
                : concreteExtension.Place > 3
                    ? (concreteExtension.RewardsList.Count > 0
                        ? DataHelper.Tourney.DefaultRewardMessage
                        : DataHelper.Tourney.TourneyEndWithoutRewardMessage)
                    : DataHelper.Tourney.WinnerRewardMessage;
            // The closure captures the extension and rebuilds the list on each call. Festival
            // rewards come first, then the regular rewards, and the special chest reward goes
            // last.
            TourneyRewardsNewsMessage.GetRewardsDelegate rewardsDelegate = () =>
            {
                var result = new List<Reward>();
                
                Festival.AddFestivalRewardsToListIfNeeded(result, concreteExtension.FestivalRewardsList);
                result.AddRange(concreteExtension.RewardsList);
                if (concreteExtension.HasSpecialChestReward)
                {
                    result.Add(concreteExtension.SpecialChestReward);
                }

                // Returns a read-only view over a new list, so callers cannot change the collected
                // rewards.
                return result.AsReadOnly();
            };
            
            return new TourneyRewardsNewsMessage(notification, newsMessage, rewardsDelegate);
        }

        public static INewsMessage TourneySeasonRewardsConstructor(Notification notification)
        {
            var concreteExtension = notification.GetExtension<SeasonRewardNotification>(SeasonRewardNotification.Ext);
            // Season rewards need no template choice; ToList gives each call its own copy before
            // it is wrapped read-only.
            TourneyRewardsNewsMessage.GetRewardsDelegate rewardsDelegate = () => concreteExtension.RewardsList.ToList().AsReadOnly();
            return new TourneyRewardsNewsMessage(notification, DataHelper.Tourney.SeasonRewardMessage, rewardsDelegate);
        }

        public static INewsMessage ClanWarResultConstructor(Notification notification)
        {
            return new ClanWarResultNewsMessage(notification, notification.GetExtension<ClanWarResult>(ClanWarResult.Ext));
        }

        public static INewsMessage ClanWarPersonalRewardConstructor(Notification notification)
        {
            return new ClanWarPersonalRewardNewsMessage(notification, notification.GetExtension<ClanWarPersonalReward>(ClanWarPersonalReward.Ext));
        }

        public static INewsMessage ClanWarRewardFromChestConstructor(Notification notification)
        {
            return new ClanWarRewardFromChestNewsMessage(notification, notification.GetExtension<ClanWarRewardFromChest>(ClanWarRewardFromChest.Ext));
        }

        public static INewsMessage CrusadeRewardConstructor(Notification notification)
        {
            return new CrusadeRewardsNewsMessage(notification, notification.GetExtension<CrusadeRewardNotification>(CrusadeRewardNotification.Ext));
        }

        public static INewsMessage BackToCrusadeRewardConstructor(Notification notification)
        {
            return new BackToCrusadeNewsMessage(notification, notification.GetExtension<BackToCrusadeNotification>(BackToCrusadeNotification.Ext));
        }

        /// <summary>
        /// Holds no subscriptions or resources, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
