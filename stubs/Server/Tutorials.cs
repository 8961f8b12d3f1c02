// Stand-in for the game's server (not the real product): the tutorial of a player the server is told
// to lead (a test's own call; no other player is in one): its settings section, its state after the
// location, and its end once the player attacks the travel point its step leads to.
using System.Collections.Generic;

namespace Server
{
    public partial class GameServer
    {
        // Settings section (field number of the package): DataHelperTutorial reads tag 322.
        private const int TutorialsSection = 40;
        public const int TutorialId = 2;
        private const int TutorialStepId = 1;
        // BaseResponse.Types.Type TUTORIAL_STATE and TutorialStateResponse's extension field
        private const int ResponseTutorialState = 26;
        private const int TutorialStateResponseField = 220;
        // TutorialAction.Types.Type TUTORIAL_GO_TO_AVAILABLE_BATTLE and TutorialGoToAvailableBattle's extension field
        private const int TutorialGoToAvailableBattle = 7;
        private const int TutorialGoToAvailableBattleField = 116;

        // The players in the tutorial (game ids).
        private readonly HashSet<int> _inTutorial = new HashSet<int>();

        /// <summary>
        /// The player (game id) is led through the tutorial from its first step, told after each location.
        /// </summary>
        public void StartTutorial(int gameId)
        {
            lock (_lock)
            {
                _inTutorial.Add(gameId);
            }
        }

        /// <summary>
        /// TutorialSettings: tutorials 1. Tutorial: id 1, steps 3; TutorialStep: id 1, substeps 3; a substep's
        /// actions 1; TutorialAction: type 1 and its extension (TutorialGoToAvailableBattle: battle types 1, arrow
        /// scale 2): one step that leads the player to the first travel point open for a PvE battle.
        /// </summary>
        private static void WriteTutorialSettings(WireWriter package)
        {
            WireWriter action = new WireWriter()
                    .Int(1, TutorialGoToAvailableBattle)
                    .Message(TutorialGoToAvailableBattleField, new WireWriter().Int(1, PointTypePve).Float(2, 1f));
            WireWriter step = new WireWriter().Int(1, TutorialStepId).Message(3, new WireWriter().Message(1, action));
            package.Message(TutorialsSection, new WireWriter().Message(1, new WireWriter().Int(1, TutorialId).Message(3, step)));
        }

        /// <summary>
        /// TUTORIAL_STATE (states 1; TutorialState: tutorial id 1, current step 2) for a player in the tutorial;
        /// none for the others.
        /// </summary>
        private void AddTutorialAfterLocation(Player player, WireWriter pack)
        {
            if (_inTutorial.Contains(player.GameId))
            {
                pack.Message(1, Header(ResponseTutorialState, 0).Message(TutorialStateResponseField, new WireWriter()
                        .Message(1, new WireWriter().Int(1, TutorialId).Int(2, TutorialStepId))));
            }
        }

        /// <summary>
        /// The step is passed when the player attacks a travel point: the tutorial is over, the state
        /// (with none in progress) follows the answer.
        /// </summary>
        private void AddTutorialAnswers(Player player, int type, WireWriter all)
        {
            if (type == RequestAttackPvePoint && _inTutorial.Remove(player.GameId))
            {
                all.Message(1, Header(ResponseTutorialState, 0).Message(TutorialStateResponseField, new WireWriter()));
            }
        }
    }
}
