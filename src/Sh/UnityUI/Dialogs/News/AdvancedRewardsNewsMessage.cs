/*
 * Base for news messages that carry rewards and appear in the advanced content area. It holds the
 * notification and a trigger built from this instance, and exposes read and claimed flags that
 * only subclasses set. It never expires and has no social links. It stays valuable while unread or
 * while rewards remain unclaimed. Subclasses supply the header, text, image and rewards, and
 * decide how the read state is stored and how rewards are collected.
 */
using System.Collections.Generic;
using Sh.News;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.UnityUI.Dialogs.News
{
    public abstract class AdvancedRewardsNewsMessage : INewsMessage
    {
        private readonly Notification _notification;

        private readonly INotificationMessageTrigger _notificationMessageTrigger;

        protected AdvancedRewardsNewsMessage(Notification notification)
        {
            _notification = notification;
            // The trigger is created before the subclass constructor sets WasRead or
            // RewardWasClaimed.
            _notificationMessageTrigger = new NotificationMessageController.NewsTrigger(this);
        }

        public bool RewardWasClaimed
        {
            get;
            protected set;
        }

        public bool WasRead
        {
            get;
            protected set;
        }

        public string MessageBackPicture => string.Empty;

        public INotificationMessageTrigger GetNotificationMessageTrigger()
        {
            return _notificationMessageTrigger;
        }

        public int ReceptionTime => _notification.OperationTime;

        protected Notification GetNotification()
        {
            return _notification;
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

        public abstract string LocalizedHeader
        {
            get;
        }

        public abstract string LocalizedText
        {
            get;
        }

        public int GetLeftTimeToExpire()
        {
            return 0;
        }

        public bool IsValuable()
        {
            // Example: a read message with 2 unclaimed rewards is still valuable, while a read
            // message with 0 rewards is not. Rewards must not be null here.
            var notificationHasReward = Rewards.Count > 0 && !RewardWasClaimed;
            return !WasRead || notificationHasReward;
        }

        public bool CanExpireByTime => false;

        public string NpcImage => null;

        public abstract IList<Reward> Rewards
        {
            get;
        }

        public abstract string Image
        {
            get;
        }

        public bool ShouldBeDisplayedInAdvancedContent()
        {
            return true;
        }

        public void OpenVk()
        {
        }

        /// <summary>
        /// Each subclass chooses where the read flag is persisted.
        /// </summary>
        public abstract void SetWasRead();

        public void OnRemove()
        {
        }

        public virtual void OnShow()
        {
        }

        public abstract void CollectRewards();

        protected int GetNotificationId()
        {
            return _notification.Id;
        }
    }
}
