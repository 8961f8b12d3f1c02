/*
 * Matches quests whose tags begin with friends, send, gift and shows two arrows, first to the
 * rating button and then to the friends tab. These quests are never blocked, and the
 * wrong-navigation message is null.
 */
using System.Collections.Generic;
using Sh.Settings;
using Sh.Tutorial;

namespace Sh.Quests
{
    public class QuestNavigationToGifts : IQuestNavigationElement
    {
        private const string TagFriends = "friends";
        private const string TagSend = "send";
        private const string TagGift = "gift";

        #region Navigation
        public override bool HasNavigation(IList<string> tags)
        {
            // With fewer than three tags there is no match; any later tags are ignored.
            if (tags.Count < 3)
            {
                return false;
            }
            return tags[0] == TagFriends && tags[1] == TagSend && tags[2] == TagGift;
        }

        public override bool HasWrongNavigation(Quest quest)
        {
            return false;
        }

        public override string GetWrongNavigationMessage()
        {
            return null;
        }

        public override TutorialStep GetNavigation(IList<string> tags)
        {
            return TutorialStepBuilder.Create()
                                      .AddActionShowArrowOnUi("ButtonRaiting", ArrowOrientation.LEFT)
                                      .AddSubstep()
                                      .AddActionShowArrowOnUi("TabFriends", ArrowOrientation.UP)
                                      .Build();
        }
        #endregion
    }
}
