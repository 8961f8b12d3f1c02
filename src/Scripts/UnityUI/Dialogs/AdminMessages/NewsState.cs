using System.Collections.Generic;
using Scripts.ServerInteraction.Commands;
using Sh;
using Sh.News;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI;

namespace Scripts.UnityUI.Dialogs.AdminMessages
{
    /// <summary>
    /// One admin message (mail, news or feature) as the news dialog shows it. Reading it and
    /// claiming its rewards are told to the server; a message with a time to expire counts down
    /// from when it arrived.
    /// </summary>
    public class NewsState : INewsMessage
    {
        private readonly AdminMessagesResponse.Types.AdminMessageEntry _entry;
        private readonly INotificationMessageTrigger _notificationMessageTrigger;
        private readonly int _expireTime;

        public NewsState(AdminMessagesResponse.Types.AdminMessageEntry entry)
        {
            _entry = entry;
            WasRead = entry.IsRead;
            RewardWasClaimed = entry.IsClaim;
            _expireTime = GameTime.ServerTime + entry.TimeToExpire;
            _notificationMessageTrigger = new NotificationMessageController.NewsTrigger(this);
        }

        public AdminMessage.Types.Category GetCategory()
        {
            return _entry.Message.Category;
        }

        public int ReceptionTime => _entry.ReceptionTime;

        public string LocalizedHeader => _entry.Message.Title;

        public string LocalizedText => _entry.Message.Text;

        public IList<Reward> Rewards => _entry.RewardsList;

        public bool RewardWasClaimed { get; private set; }

        public string Image => _entry.Message.Image;

        public bool WasRead { get; private set; }

        public bool CanExpireByTime => _entry.HasTimeToExpire;

        public string NpcImage => null;

        public string MessageBackPicture => string.Empty;

        /// <summary>
        /// Valuable while unread, or while it still has unclaimed rewards.
        /// </summary>
        public bool IsValuable()
        {
            return !IsExpired() && (!WasRead || (Rewards.Count > 0 && !RewardWasClaimed));
        }

        public bool IsExpired()
        {
            return CanExpireByTime && GetLeftTimeToExpire() <= 0;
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
            return _expireTime - GameTime.ServerTime;
        }

        public void SetWasRead()
        {
            WasRead = true;
            NewsCommands.SetAdminMessageRead(_entry.Message.Id);
        }

        /// <summary>
        /// The rewards are given at once; the server is told that they were taken.
        /// </summary>
        public void CollectRewards()
        {
            RewardsManager.GiveWithoutCheck(Rewards);
            NewsCommands.TakeAdminMessageReward(_entry.Message.Id);
            RewardWasClaimed = true;
        }

        public INotificationMessageTrigger GetNotificationMessageTrigger()
        {
            return _notificationMessageTrigger;
        }

        public bool ShouldBeDisplayedInAdvancedContent()
        {
            return false;
        }

        public void OnRemove()
        {
        }

        public void OnShow()
        {
        }
    }
}
