/*
 * Sends the battle-log requests and handles their replies. The history reply goes straight to the
 * open AttackLogDialog. The statistic takes two round trips: GetBattleStatistic stores the replay
 * id, and ProcessBattleStatistic reuses it to ask for the initial state before filling the
 * BattleStatisticDialog. New defences are kept in a static list that each reply replaces, and each
 * refill raises OnNewDefends.
 */
using System.Collections.Generic;
using Sh.Defence;
using Sh.UnityUI;
using Sh.UnityUI.BattleStatistic;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.ServerInteraction
{
    /// <summary>
    /// The player's battle log: the history and a battle's statistic for the open dialogs, and
    /// the defences that happened since the player last looked.
    /// </summary>
    public static class AttackLogCommand
    {
        public static class BattleHistory
        {
            public static void GetAttackLog()
            {
                ServerConnector.Instance.Send(new EmptyGameRequest(BaseRequest.Types.Type.GET_BATTLE_HISTORY));
            }

            public static void ProcessAttackLog(BaseResponse baseResponse)
            {
                BattleHistoryResponse response = baseResponse.GetExtension(BattleHistoryResponse.Cmd);
                Main.Instance.GuiManager.TryPerformActionOnActiveDialog<AttackLogDialog>(dialog => dialog.Init(response.HistoryEntriesList));
            }

            /// <summary>
            /// The id is kept after sending so that the statistic's handler can ask for the same
            /// replay's initial state; a later call overwrites it.
            /// </summary>
            public static void GetBattleStatistic(long replayId)
            {
                ServerConnector.Instance.Send(new ExtendedGameRequest<ReplayIdRequest>(BaseRequest.Types.Type.GET_BATTLE_STATISTIC_FROM_REPLAY,
                    ReplayIdRequest.Cmd, new ReplayIdRequest(replayId)));
                _statisticReplayId = replayId;
            }

            /// <summary>
            /// The statistic is shown with the battle's initial state, which the replay gives.
            /// </summary>
            public static void ProcessBattleStatistic(BaseResponse baseResponse)
            {
                // The statistic is held in the closure until the initial state arrives. If the
                // reply is of another type, the dialog is given nulls; on error only a warning is
                // logged and the dialog is left as it was.
                ClientBattleStatistic statistic = baseResponse.GetExtension(BattleStatisticResponse.Cmd).Statistic;
                var request = new ExtendedGameRequest<ReplayIdRequest>(BaseRequest.Types.Type.GET_INITIAL_STATE_FROM_REPLAY,
                    ReplayIdRequest.Cmd, new ReplayIdRequest(_statisticReplayId));
                request.SetCustomCompleteDelegate(GetInitialStateFromReplayResponse.Cmd,
                    response => Main.Instance.GuiManager.TryPerformActionOnActiveDialog<BattleStatisticDialog>(
                        dialog => dialog.Init(response.InitialState, statistic)),
                    error => Logger.Warning("AttackLogCommand.ProcessBattleStatistic: " + error),
                    response => Main.Instance.GuiManager.TryPerformActionOnActiveDialog<BattleStatisticDialog>(
                        dialog => dialog.Init(null, null)));
                ServerConnector.Instance.Send(request);
            }

            private static long _statisticReplayId;
        }

        public static class NewDefends
        {
            private static readonly List<NewDefendsResponse.Types.Defend> _defends = new List<NewDefendsResponse.Types.Defend>();

            public static event VoidDelegate OnNewDefends;

            public static int NewDefendsCount
            {
                get { return _defends.Count; }
            }

            /// <summary>
            /// Returns the stored list itself, so callers see the next reply's contents and count.
            /// </summary>
            public static IList<NewDefendsResponse.Types.Defend> GetNewDefends()
            {
                return _defends;
            }

            /// <summary>
            /// The server sends all the defences the player has not seen yet.
            /// </summary>
            public static void ProcessNewDefends(BaseResponse baseResponse)
            {
                // Clearing first means the list holds only the latest reply: for example, a reply
                // of 3 defences followed by one of 1 leaves NewDefendsCount at 1. Handlers are
                // called after the refill.
                _defends.Clear();
                _defends.AddRange(baseResponse.GetExtension(NewDefendsResponse.Cmd).DefendsList);
                if (OnNewDefends != null)
                {
                    OnNewDefends();
                }
            }
        }
    }
}
