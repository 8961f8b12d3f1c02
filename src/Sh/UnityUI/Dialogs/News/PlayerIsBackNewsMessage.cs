/*
 * A comeback rewards item. Its title, text and image come from the comeback group settings found
 * by the extension's group id, not from fixed keys, and its rewards are the extension's list.
 */
using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.Dialogs.News.CustomNews;

namespace Sh.UnityUI.Dialogs.News
{
    /// <summary>
    /// Welcome-back rewards; title, text and image come from the player's comeback group.
    /// </summary>
    public class PlayerIsBackNewsMessage : RewardsNotificationNewsMessage
    {
        private readonly PlayerBackNotification _concreteExtension;

        public PlayerIsBackNewsMessage(Notification notification, PlayerBackNotification concreteExtension)
            : base(notification, DataHelper.GetPlayerBackGroupSettings(concreteExtension.GroupId))
        {
            _concreteExtension = concreteExtension;
        }

        public override IList<Reward> Rewards => _concreteExtension.RewardsList;
    }
}
