/*
 * Turns a notification into a claimable rewards item shown by
 * RewardsNotificationNewsMessageContent. The read flag is stored under a key built from the
 * concrete type's name and the notification id. The constructor loads it, SetWasRead saves it and
 * OnRemove deletes it.
 */
using System;
using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.UnityUI.Dialogs.News.CustomNews
{
    /// <summary>
    /// A notification's news item with rewards to claim: its title, text and image come from the
    /// given display settings. The read flag is kept per account; claiming gives the rewards and
    /// confirms the notification.
    /// </summary>
    public abstract class RewardsNotificationNewsMessage : NotificationNewsMessage
    {
        private readonly NewsMessage _displaySettings;

        protected RewardsNotificationNewsMessage(Notification notification, NewsMessage displaySettings) : base(notification)
        {
            _displaySettings = displaySettings;
            // Claimed state is not stored, so the item starts unclaimed here; subclasses such as
            // TopAwardsNewsMessage set it afterwards.
            RewardWasClaimed = false;
            WasRead = SharedData.AccountDependent.LoadBool(WasReadSharedDataKey, false);
        }

        public override Type GetMessageType()
        {
            return typeof(RewardsNotificationNewsMessageContent);
        }

        public override string LocalizedHeader => Localization.Get(_displaySettings.Title);

        public override string LocalizedText => Localization.Get(_displaySettings.Description);

        public override string Image => _displaySettings.Image;

        public override void SetWasRead()
        {
            WasRead = true;
            SharedData.AccountDependent.SaveBool(WasReadSharedDataKey, true);
        }

        public override void CollectRewards()
        {
            // A second call only logs an error, so the same item never gives or confirms its
            // rewards twice.
            if (RewardWasClaimed)
            {
                Utils.Log.Logger.Error(GetType().Name + ".CollectRewards already applied");
                return;
            }

            RewardsManager.GiveWithoutCheck(Rewards);
            NotificationCommand.Apply(GetNotificationId());
            RewardWasClaimed = true;
        }

        public override void OnRemove()
        {
            SharedData.AccountDependent.Delete(WasReadSharedDataKey);
        }

        /// <summary>
        /// Example: a PlayerIsBackNewsMessage for notification 42 uses
        /// PlayerIsBackNewsMessage.WasReadSharedDataKey_42. The type name keeps kinds that share an
        /// id apart.
        /// </summary>
        private string WasReadSharedDataKey => GetType().Name + ".WasReadSharedDataKey_" + GetNotificationId();
    }
}
