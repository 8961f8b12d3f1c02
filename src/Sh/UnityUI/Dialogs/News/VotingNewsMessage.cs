using System;
using System.Collections.Generic;
using Sh.Settings;
using Sh.UnityUI.Dialogs.News.CustomNews;

namespace Sh.UnityUI.Dialogs.News
{
    /// <summary>
    /// A voting the player can take part in: its text and picture come from the voting's
    /// settings, and it disappears when the voting ends. It carries no rewards.
    /// </summary>
    public class VotingNewsMessage : CustomNewsMessage
    {
        private static readonly IList<Reward> EmptyList = new List<Reward>().AsReadOnly();

        private readonly int _votingId;
        private readonly int _startTime;

        public VotingNewsMessage(int votingId, int startTime)
        {
            _votingId = votingId;
            _startTime = startTime;
            RewardWasClaimed = true;
            WasRead = SharedData.AccountDependent.LoadBool(WasReadSharedDataKey, false);
        }

        public int VotingId => _votingId;

        public VotingData GetVotingData()
        {
            return DataHelper.Voting.GetVoteSetting(_votingId);
        }

        public override Type GetMessageType()
        {
            return typeof(VotingNewsMessageContent);
        }

        public override int ReceptionTime => _startTime;

        public override string LocalizedHeader => Localization.Get("LID.Voting.News.Header");

        public override string LocalizedText
        {
            get
            {
                var data = GetVotingData();
                return data != null ? Localization.Get(data.Description) : string.Empty;
            }
        }

        public override string Image
        {
            get
            {
                var data = GetVotingData();
                return data != null ? data.Icon : string.Empty;
            }
        }

        public override IList<Reward> Rewards => EmptyList;

        /// <summary>
        /// A voting without settings has no duration, so it does not expire.
        /// </summary>
        public override bool CanExpireByTime => GetVotingData() != null;

        /// <summary>
        /// Seconds left until the voting ends (see VoteController.GetAvailableTime).
        /// </summary>
        public override int GetLeftTimeToExpire()
        {
            return Main.Instance.Session.Vote.GetAvailableTime(_votingId) - GameTime.ServerTime;
        }

        public override bool IsExpired()
        {
            return CanExpireByTime && GetLeftTimeToExpire() <= 0;
        }

        public override void SetWasRead()
        {
            WasRead = true;
            SharedData.AccountDependent.SaveBool(WasReadSharedDataKey, true);
        }

        public override void CollectRewards()
        {
        }

        public override void OnRemove()
        {
            SharedData.AccountDependent.Delete(WasReadSharedDataKey);
        }

        private string WasReadSharedDataKey => "VotingNewsMessage.WasReadSharedDataKey_" + _votingId;
    }
}
