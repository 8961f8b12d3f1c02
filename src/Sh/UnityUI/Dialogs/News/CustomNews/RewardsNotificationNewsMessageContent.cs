using UnityEngine;

namespace Sh.UnityUI.Dialogs.News.CustomNews
{
    /// <summary>
    /// Hands a notification's rewards news to the shared rewards view with the claim action.
    /// </summary>
    public class RewardsNotificationNewsMessageContent : CustomNewsMessageContent<RewardsNotificationNewsMessage>
    {
        [SerializeField]
        private AdvancedRewardsNewsMessageContent _internalContent;

        protected override void RefreshContent()
        {
            _internalContent.Show(Message, ClaimRewardAction);
        }
    }
}
