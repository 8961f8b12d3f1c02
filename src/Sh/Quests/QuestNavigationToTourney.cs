/*
 * Matches quests whose tags begin with tourney, battle, finish and guides the player with two
 * arrows, first to the map button and then to the tourney button. Both arrows are tied to the
 * battle map game state. These quests are never blocked, and the wrong-navigation message is null.
 */
using System.Collections.Generic;
using Sh.Settings;
using Sh.Tutorial;

namespace Sh.Quests
{
    public class QuestNavigationToTourney : IQuestNavigationElement
    {
        private const string TagTourney = "tourney";
        private const string TagBattle = "battle";
        private const string TagFinish = "finish";

        #region Navigation
        public override bool HasNavigation(IList<string> tags)
        {
            // Guards the index reads below; extra tags beyond the third do not affect the match.
            if (tags.Count < 3)
            {
                return false;
            }
            return tags[0] == TagTourney && tags[1] == TagBattle && tags[2] == TagFinish;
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
                                      .AddActionShowArrowOnUi("ButtonMap", ArrowOrientation.DOWN, TutorialGameStateId.TUTORIAL_GAME_STATE_BATTLE_MAP)
                                      .AddSubstep()
                                      .AddActionShowArrowOnUi("tourney_button", ArrowOrientation.DOWN, TutorialGameStateId.TUTORIAL_GAME_STATE_BATTLE_MAP)
                                      .Build();
        }
        #endregion
    }
}
