/*
 * Gives the client's own news items the shared INewsMessage behaviour. Subclasses supply time,
 * texts, image, rewards, read marking and claiming. This base fixes the rest to defaults: no
 * social links, no NPC picture, not shown in advanced content, and no expiry unless overridden.
 * Each item builds one notification trigger for itself at construction and returns that same
 * trigger on every request.
 */
using System;
using System.Collections.Generic;
using Sh.News;
using Sh.Settings;

namespace Sh.UnityUI.Dialogs.News.CustomNews
{
    /// <summary>
    /// Base for the client's own news items: each names the content view that shows it
    /// (GetMessageType); read and claim state are the subclass's.
    /// </summary>
    public abstract class CustomNewsMessage : INewsMessage
    {
        private readonly INotificationMessageTrigger _notificationMessageTrigger;

        protected CustomNewsMessage()
        {
            // Built in the base constructor with this item, so the trigger exists before any
            // subclass constructor runs.
            _notificationMessageTrigger = new NotificationMessageController.NewsTrigger(this);
        }

        public abstract Type GetMessageType();

        public abstract int ReceptionTime { get; }

        public abstract string LocalizedHeader { get; }

        public abstract string LocalizedText { get; }

        public abstract IList<Reward> Rewards { get; }

        public abstract string Image { get; }

        public bool RewardWasClaimed { get; protected set; }

        public bool WasRead { get; protected set; }

        public virtual bool CanExpireByTime => false;

        public string NpcImage => null;

        public string MessageBackPicture => string.Empty;

        /// <summary>
        /// Valuable while unread, or while it still has unclaimed rewards.
        /// </summary>
        public bool IsValuable()
        {
            // Example: a read item with two unclaimed rewards stays valuable. Once those are
            // claimed, or when its list is empty, a read item is not.
            return !WasRead || (Rewards.Count > 0 && !RewardWasClaimed);
        }

        public virtual bool IsExpired()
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

        public virtual int GetLeftTimeToExpire()
        {
            return 0;
        }

        public abstract void SetWasRead();

        public abstract void CollectRewards();

        public INotificationMessageTrigger GetNotificationMessageTrigger()
        {
            return _notificationMessageTrigger;
        }

        public bool ShouldBeDisplayedInAdvancedContent()
        {
            return false;
        }

        public virtual void OnRemove()
        {
        }

        public virtual void OnShow()
        {
        }
    }
}
