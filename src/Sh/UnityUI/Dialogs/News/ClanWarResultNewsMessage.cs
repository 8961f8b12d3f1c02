/*
 * Clan-war result news: the base gets fixed localization keys and an image name for display. The
 * rewards shown and claimed are the extension's list.
 */
using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.Dialogs.News.CustomNews;

namespace Sh.UnityUI.Dialogs.News
{
    public class ClanWarResultNewsMessage : RewardsNotificationNewsMessage
    {
        private readonly ClanWarResult _concreteExtension;

        public ClanWarResultNewsMessage(Notification notification, ClanWarResult concreteExtension)
            : base(notification, new NewsMessage("LID.ClanWars.News.Result.Title", "LID.ClanWars.News.Result.Description", "newsMailClanWars"))
        {
            _concreteExtension = concreteExtension;
        }

        public override IList<Reward> Rewards => _concreteExtension.RewardsList;
    }
}
