/*
 * Clan-war chest reward news: the base gets fixed localization keys and an image name for display.
 * The rewards listed, given and claimed are the notification extension's list.
 */
using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.Dialogs.News.CustomNews;

namespace Sh.UnityUI.Dialogs.News
{
    public class ClanWarRewardFromChestNewsMessage : RewardsNotificationNewsMessage
    {
        private readonly ClanWarRewardFromChest _concreteExtension;

        public ClanWarRewardFromChestNewsMessage(Notification notification, ClanWarRewardFromChest concreteExtension)
            : base(notification, new NewsMessage("LID.ClanWars.News.RewardFromChest.Title", "LID.ClanWars.News.RewardFromChest.Description", "newsMailClanWars"))
        {
            _concreteExtension = concreteExtension;
        }

        public override IList<Reward> Rewards => _concreteExtension.RewardsList;
    }
}
