/*
 * Matches quests whose tags begin with win, crusade, battle and guides the player with two arrows,
 * first to the map button and then to the crusade button. Both arrows are tied to the battle map
 * game state. These quests are never blocked, and the wrong-navigation message is null.
 */
using System.Collections.Generic;
using Sh.Settings;
using Sh.Tutorial;

namespace Sh.Quests
{
    public class QuestNavigationToCrusade : IQuestNavigationElement
    {
        private const string TagWin = "win";
        private const string TagCrusade = "crusade";
        private const string TagBattle = "battle";

        #region Navigation
        public override bool HasNavigation(IList<string> tags)
        {
            // Guards the index reads below; extra tags beyond the third do not affect the match.
            if (tags.Count < 3)
            {
                return false;
            }
            return tags[0] == TagWin && tags[1] == TagCrusade && tags[2] == TagBattle;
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
                                      .AddActionShowArrowOnUi("crusade_button", ArrowOrientation.DOWN, TutorialGameStateId.TUTORIAL_GAME_STATE_BATTLE_MAP)
                                      .Build();
        }
        #endregion
    }
}
