using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.Dialogs.News.CustomNews;

namespace Sh.UnityUI.Dialogs.News
{
    /// <summary>
    /// Tourney or season rewards; the rewards list is asked of the delegate each time.
    /// </summary>
    public class TourneyRewardsNewsMessage : RewardsNotificationNewsMessage
    {
        public delegate IList<Reward> GetRewardsDelegate();

        private readonly GetRewardsDelegate _rewardsDelegate;

        public TourneyRewardsNewsMessage(Notification notification, NewsMessage displaySettings, GetRewardsDelegate rewardsDelegate)
            : base(notification, displaySettings)
        {
            _rewardsDelegate = rewardsDelegate;
        }

        public override IList<Reward> Rewards => _rewardsDelegate();
    }
}
