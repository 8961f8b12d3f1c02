/*
 * Delegates rendering to an embedded rewards panel and passes through the message and the claim
 * action.
 */
using UnityEngine;

namespace Sh.UnityUI.Dialogs.News.CustomNews
{
    public class BackToCrusadeNewsMessageContent : CustomNewsMessageContent<BackToCrusadeNewsMessage>
    {
        [SerializeField]
        private AdvancedRewardsNewsMessageContent _internalContent;

        protected override void RefreshContent()
        {
            _internalContent.Show(Message, ClaimRewardAction);
        }
    }
}
