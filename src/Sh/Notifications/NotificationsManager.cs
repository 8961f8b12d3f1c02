/*
 * Routes each incoming notification to the processor registered for its type, skipping any
 * notification whose Id was already handled. Processors are built in the constructor and come in
 * four kinds. News processors feed the shared aggregator, on-location wrappers delay work until a
 * location is loaded, a clan war wrapper sits around a news processor, and one refunds processor
 * handles two types. Apply records an Id and sends an APPLY_NOTIFICATION request to the server,
 * which other processors reach through this manager.
 */
using System;
using System.Collections.Generic;
using Sh.News;
using Sh.ServerInteraction;
using NotificationType = Sh.ServerInteraction.Notification.Types.NotificationType;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI.Dialogs.News;
using Sh.UnityUI.Dialogs.News.TopAwards;
using Sh.UnityUI.Dialogs.Refunds;
using Sh.Utils.Log;

namespace Sh.Notifications
{
    public class NotificationsManager
    {
        /// <summary>
        /// One processor per notification type; lookups in Process fail for any type missing here.
        /// </summary>
        private readonly Dictionary<NotificationType, INotificationProcessor> _processors;
        /// <summary>
        /// Ids handed to a processor at least once. Entries are never removed, so a resent
        /// notification with the same Id is ignored for the manager's lifetime.
        /// </summary>
        private readonly HashSet<int> _processedNotificationIds;
        /// <summary>
        /// Ids already sent to the server as applied; used only to log a repeated apply.
        /// </summary>
        private readonly HashSet<int> _appliedNotificationIds;
        private readonly CustomNewsAggregator _newsAggregator;

        public NotificationsManager(CustomNewsAggregator newsAggregator)
        {
            _newsAggregator = newsAggregator;
            _appliedNotificationIds = new HashSet<int>();
            _processedNotificationIds = new HashSet<int>();
            
            // Each OnOurLocation/OnAnyLocation call creates a wrapper that subscribes to the
            // location-loaded event. BONUS and DIAMOND_PAYMENT therefore get separate wrappers,
            // and each one queues its own notifications.
            _processors = new Dictionary<NotificationType, INotificationProcessor>
            {
                [NotificationType.JOIN_TO_CLAN_REQUEST_CANCELLED] = NewsProcessor(NotificationToNewsProcessor.JoinClanDeclinedConstructor),
                [NotificationType.KICKED_FROM_CLAN] = NewsProcessor(NotificationToNewsProcessor.KickedFromClanConstructor),
                [NotificationType.INVITE_TO_CLAN] = NewsProcessor(NotificationToNewsProcessor.InviteToClanConstructor),
                [NotificationType.TOP_AWARD] = NewsProcessor(NotificationToNewsProcessor.TopAwardsContructor),
                [NotificationType.TRAIN_FINISHED] = NewsProcessor(NotificationToNewsProcessor.TopAwardsContructor),
                [NotificationType.DONATE_WAS_RECEIVED] = OnAnyLocation(new DonateWasReceivedNotificationProcessor()),
                [NotificationType.BONUS] = OnAnyLocation(new PaymentNotificationProcessor()),
                [NotificationType.DIAMOND_PAYMENT] = OnAnyLocation(new PaymentNotificationProcessor()),
                [NotificationType.OFFER_PURCHASED] = OnOurLocation(new OfferPurchasedProcessor()),
                [NotificationType.REAL_SHOP_GOOD_PURCHASED] = OnOurLocation(new RealShopGoodPurchasedProcessor()),
                [NotificationType.PLAYER_IS_BACK] = NewsProcessor(NotificationToNewsProcessor.PlayerIsBackConstructor),
                [NotificationType.CANCEL_TOURNEY_SUCCESS] = OnAnyLocation(new CancelTourneySuccessProcessor()),
                [NotificationType.TOURNEY_REWARDS] = NewsProcessor(NotificationToNewsProcessor.TourneyRewardsConstructor),
                [NotificationType.SEASON_REWARD] = NewsProcessor(NotificationToNewsProcessor.TourneySeasonRewardsConstructor),
                [NotificationType.SILENT_SERVER_REWARD] = OnOurLocation(new SilentServerRewardsProcessor()),
                [NotificationType.CLAN_WAR_RESULT] = ClanWarResultNotificationProcessor(NotificationToNewsProcessor.ClanWarResultConstructor),
                [NotificationType.CLAN_WAR_PERSONAL_REWARD] = NewsProcessor(NotificationToNewsProcessor.ClanWarPersonalRewardConstructor),
                [NotificationType.CLAN_WAR_PERSONAL_REWARD_FROM_CHEST] = NewsProcessor(NotificationToNewsProcessor.ClanWarRewardFromChestConstructor),
                [NotificationType.ADS_CHEST_SHOW] = OnOurLocation(new AdsChestShowNotificationProcessor()),
            };

            // A single instance serves both refund types, so warnings and refunds share its
            // collected state and its single coroutine. Passing this lets it call Apply.
            var paymentRefundsProcessor = new PaymentRefundsProcessor(this);
            // Indexer assignment overwrites silently, unlike AddProcessor, which rejects a type
            // that is already registered.
            _processors[NotificationType.PAYMENT_REFUND] = paymentRefundsProcessor;
            _processors[NotificationType.REFUND_WARNING] = paymentRefundsProcessor;
            _processors[NotificationType.FRIENDS_GIFTS_REWARD] = OnOurLocation(new FriendsGiftsRewardProcessor());
            _processors[NotificationType.CRUSADE_REWARD] = NewsProcessor(NotificationToNewsProcessor.CrusadeRewardConstructor);
            _processors[NotificationType.TRAIN_TIME_REDUCTION] = OnOurLocation(new DecreaseTrainTimeNotificationProcessor());
            _processors[NotificationType.SHOW_FESTIVAL_ADS] = OnOurLocation(new GiveoutRewardFromFestivalAdWatching());
            _processors[NotificationType.LOSS_RECOVERY] = OnOurLocation(new LossRecoveryNotificationProcessor());
            _processors[NotificationType.NEW_PVP_POINT] = NewsProcessor(NotificationToNewsProcessor.TopAwardsContructor);
            _processors[NotificationType.BACK_TO_CRUSADE] = NewsProcessor(NotificationToNewsProcessor.BackToCrusadeRewardConstructor);
            _processors[NotificationType.PRESENT_RECEIVED] = OnOurLocation(new PresentReceivedProcessor());
            _processors[NotificationType.PRESENT_PURCHASED] = OnAnyLocation(new PresentPurchasedProcessor());
            _processors[NotificationType.ADS_WATCH] = OnOurLocation(new AdVideoNotificationProcessor());
        }

        /// <summary>
        /// Lets external code register a processor that runs only while the player is on their own
        /// normal location.
        /// </summary>
        public void AddOnOurLocationProcessor(NotificationType notificationType, INotificationProcessor processor)
        {
            AddProcessor(notificationType, OnOurLocation(processor));
        }

        /// <summary>
        /// The first registration for a type wins; a later one is logged and dropped without being
        /// disposed.
        /// </summary>
        public void AddProcessor(NotificationType notificationType, INotificationProcessor processor)
        {
            if (_processors.ContainsKey(notificationType))
            {
                Utils.Log.Logger.ErrorFormat("NotificationsManager.AddProcessor duplicate processor for type {0}", notificationType);
                return;
            }
            
            _processors[notificationType] = processor;
        }

        /// <summary>
        /// The duplicate check runs before the type check. The Id is recorded before the processor
        /// runs, so a processor that throws still leaves the Id marked as processed.
        /// </summary>
        public void Process(Notification notification)
        {
            if (_processedNotificationIds.Contains(notification.Id))
            {
                Utils.Log.Logger.Log("NotificationsManager.Process already processed " + notification.Id);
                return;
            }
            
            // Unknown types are not recorded as processed, so the same notification can succeed
            // later once a processor is added.
            if (!_processors.ContainsKey(notification.Type))
            {
                Utils.Log.Logger.Error("NotificationsManager.Process unknown type " + notification.Type);
                return;
            }
            
            _processedNotificationIds.Add(notification.Id);
            var processor = _processors[notification.Type];
            processor.Process(notification);
        }

        /// <summary>
        /// Disposing lets the on-location wrappers unsubscribe from the location event. The shared
        /// refunds processor receives Dispose once for each type it is registered under.
        /// </summary>
        public void Dispose()
        {
            foreach (var pair in _processors)
            {
                pair.Value.Dispose();
            }
            _processors.Clear();
        }

        /// <summary>
        /// true makes the wrapper wait for the player's own normal location rather than any loaded
        /// location.
        /// </summary>
        private static INotificationProcessor OnOurLocation(INotificationProcessor targetProcessor)
        {
            return new OnLocationNotificationProcessor(targetProcessor, true);
        }

        private static INotificationProcessor OnAnyLocation(INotificationProcessor targetProcessor)
        {
            return new OnLocationNotificationProcessor(targetProcessor, false);
        }

        /// <summary>
        /// Public so outside code can build news processors bound to this manager's aggregator.
        /// </summary>
        public INotificationProcessor NewsProcessor(NotificationToNewsProcessor.NewsConstructor newsConstructor)
        {
            return new NotificationToNewsProcessor(_newsAggregator, newsConstructor);
        }

        private INotificationProcessor ClanWarResultNotificationProcessor(NotificationToNewsProcessor.NewsConstructor newsConstructor)
        {
            return new ClanWarFinishedNotificationProcess(NewsProcessor(newsConstructor));
        }

        /// <summary>
        /// Tells the server first, then drops the message from the news list.
        /// </summary>
        public void ApplyAndRemoveMessage(INewsMessage message, int notificationId)
        {
            Apply(notificationId);
            _newsAggregator.RemoveMessage(message);
        }

        public void ApplyWithCallback(int notificationId, Action<BaseResponse> onAnyResponse)
        {
            ApplyInternal(notificationId, onAnyResponse);
        }

        public void Apply(int notificationId)
        {
            ApplyInternal(notificationId);
        }

        /// <summary>
        /// A repeated Id is logged as an error but still sent, so the server receives the request
        /// again.
        /// </summary>
        private void ApplyInternal(int notificationId, Action<BaseResponse> onAnyResponse = null)
        {
            if (_appliedNotificationIds.Contains(notificationId))
            {
                Utils.Log.Logger.Error("NotificationManager.Apply already applied notification");
            }
            _appliedNotificationIds.Add(notificationId);

            var request = new ExtendedGameRequest<ApplyNotificationRequest>(BaseRequest.Types.Type.APPLY_NOTIFICATION, ApplyNotificationRequest.Cmd, new ApplyNotificationRequest(notificationId));
            if (onAnyResponse != null)
            {
                // The error delegate is empty, so only onAnyResponse reacts to the result.
                request.SetAnyResponseCompleteDelegate(onAnyResponse, (error) => {});
            }
            
            ServerConnector.Instance.Send(request);
        }

        /// <summary>
        /// Removes only clan invite messages whose clan Id matches; all other news stays.
        /// </summary>
        public void RemoveInviteToClanNotifications(int clanId)
        {
            Predicate<INewsMessage> filter = message =>
                message is InviteToClanNewsMessage
                && ((InviteToClanNewsMessage)message).GetClanData().Id == clanId;
            _newsAggregator.RemoveMessages(filter);
        }
    }
}
