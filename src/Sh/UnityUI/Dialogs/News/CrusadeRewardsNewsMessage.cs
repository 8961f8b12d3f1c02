/*
 * Builds crusade reward news from a notification and its extension, with fixed display keys.
 * Rewards is rebuilt as a new read-only list on every read.
 */
using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.Dialogs.News.CustomNews;

namespace Sh.UnityUI.Dialogs.News
{
    /// <summary>
    /// Crusade rewards: the festival rewards of active festivals first, then the crusade's own.
    /// </summary>
    public class CrusadeRewardsNewsMessage : RewardsNotificationNewsMessage
    {
        private readonly CrusadeRewardNotification _concreteExtension;

        public CrusadeRewardsNewsMessage(Notification notification, CrusadeRewardNotification concreteExtension)
            : base(notification, new NewsMessage("LID.Crusade.News.Reward.Title", "LID.Crusade.News.Reward.Description", "newsMailCrusade"))
        {
            _concreteExtension = concreteExtension;
        }

        public override IList<Reward> Rewards
        {
            get
            {
                var result = new List<Reward>();
                // Festival decides whether any festival rewards go in; any that do come before the
                // crusade's own rewards.
                Festival.AddFestivalRewardsToListIfNeeded(result, _concreteExtension.FestivalRewardsList);
                result.AddRange(_concreteExtension.RewardsList);
                return result.AsReadOnly();
            }
        }
    }
}
