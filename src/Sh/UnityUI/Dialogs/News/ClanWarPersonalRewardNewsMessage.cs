/*
 * Clan-war personal reward news: the base gets fixed localization keys and an image name for
 * display. The rewards listed, given and claimed are the notification extension's list.
 */
using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.Dialogs.News.CustomNews;

namespace Sh.UnityUI.Dialogs.News
{
    public class ClanWarPersonalRewardNewsMessage : RewardsNotificationNewsMessage
    {
        private readonly ClanWarPersonalReward _concreteExtension;

        public ClanWarPersonalRewardNewsMessage(Notification notification, ClanWarPersonalReward concreteExtension)
            : base(notification, new NewsMessage("LID.ClanWars.News.PersonalReward.Title", "LID.ClanWars.News.PersonalReward.Description", "newsMailClanWars"))
        {
            _concreteExtension = concreteExtension;
        }

        public override IList<Reward> Rewards => _concreteExtension.RewardsList;
    }
}
