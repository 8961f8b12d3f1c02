/*
 * Base for clan news entries. It wraps a server Notification and its clan data, keeps a
 * per-notification read flag in account-dependent shared data, and counts as valuable only while
 * unread and not expired. Expiry is the notification's operation time plus a time to live from the
 * subclass, compared with server time. Because CanExpireByTime defaults to false and the time to
 * live defaults to 0, an entry expires only if a subclass overrides them. Reward, image and
 * social-link members return fixed empty or false answers, and some log an error when called.
 * OnRemove deletes the stored read flag.
 */
using System.Collections.Generic;
using Sh.Clans;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI;
using Sh.Utils.Log;

namespace Sh.News
{
    public abstract class BaseClanNewsMessage : INewsMessage
    {
        private readonly Notification _notification;

        private readonly IClanData _clanData;

        private readonly INotificationMessageTrigger _notificationMessageTrigger;

        /// <summary>
        /// One static list is returned as Rewards by every instance, so callers must not add to it.
        /// </summary>
        private static readonly IList<Reward> EmptyList = new List<Reward>();

        public abstract string LocalizedHeader { get; }

        protected BaseClanNewsMessage(Notification notification, IClanData clanData)
        {
            _notification = notification;
            _clanData = clanData;

            // The key is built from _notification, so this load must stay after the field
            // assignment above.
            WasRead = SharedData.AccountDependent.LoadBool(WasReadSharedDataKey, false);
            // The trigger receives this instance before the subclass constructor has run.
            _notificationMessageTrigger = new NotificationMessageController.NewsTrigger(this);
        }

        public void SetWasRead()
        {
            WasRead = true;
            // Persisting the flag keeps the entry read after a restart, because the constructor
            // reloads it.
            SharedData.AccountDependent.SaveBool(WasReadSharedDataKey, true);
        }

        public bool WasRead { get; private set; }

        public virtual bool CanExpireByTime => false;

        public string NpcImage => string.Empty;

        public string MessageBackPicture => string.Empty;

        public int ReceptionTime => _notification.OperationTime;

        public bool IsValuable()
        {
            return !WasRead && !IsExpired();
        }

        public bool IsExpired()
        {
            // Example: operation time 1000, time to live 3600, server time 4700 gives 4600 - 4700
            // = -100 left, which is expired. This only applies when CanExpireByTime is true.
            return CanExpireByTime && GetLeftTimeToExpire() <= 0;
        }

        public int GetLeftTimeToExpire()
        {
            // The result goes negative once the expiry time has passed.
            return GetExpireServerTime() - GameTime.ServerTime;
        }

        private int GetExpireServerTime()
        {
            return _notification.OperationTime + GetTimeToLive();
        }

        protected virtual int GetTimeToLive()
        {
            return 0;
        }

        /// <summary>
        /// Both type and id are in the key, so two notifications with the same id but different
        /// types keep separate flags.
        /// </summary>
        private string WasReadSharedDataKey => "clan_notification_" + _notification.Type + "_" + _notification.Id;

        public int GetNotificationId()
        {
            return _notification.Id;
        }

        public IClanData GetClanData()
        {
            return _clanData;
        }

        public INotificationMessageTrigger GetNotificationMessageTrigger()
        {
            return _notificationMessageTrigger;
        }

        public IList<Reward> Rewards => EmptyList;

        /// <summary>
        /// True together with the empty Rewards list, so a clan entry never reports an unclaimed
        /// reward.
        /// </summary>
        public bool RewardWasClaimed => true;

        public abstract string LocalizedText { get; }

        public string Image
        {
            get
            {
                Sh.Utils.Log.Logger.Error("BaseClanNewsMessage.Image should not be called");
                return string.Empty;
            }
        }

        public bool HasFacebookLink()
        {
            return false;
        }

        public void OpenFacebook()
        {
            Sh.Utils.Log.Logger.Error("BaseClanNewsMessage.OpenFacebook");
            // do nothing
        }

        public bool HasVkLink()
        {
            return false;
        }

        public void OpenVk()
        {
            Sh.Utils.Log.Logger.Error("BaseClanNewsMessage.OpenVk");
            // do nothing
        }

        public void CollectRewards()
        {
            Sh.Utils.Log.Logger.Error("BaseClanNewsMessage.CollectRewards");
            // do nothing
        }

        public bool ShouldBeDisplayedInAdvancedContent()
        {
            return false;
        }

        public void OnRemove()
        {
            // Removes the same key that the constructor and SetWasRead use.
            SharedData.AccountDependent.Delete(WasReadSharedDataKey);
        }

        public void OnShow()
        {
        }
    }
}
