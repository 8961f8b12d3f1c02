using System;
using Sh.ServerInteraction;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.Battle
{
    /// <summary>
    /// Battle traffic: replays are asked for and played, attacks on travel points and revenges are
    /// sent, and the player's abilities used in a battle are reported.
    /// </summary>
    public static class BattleCommands
    {
        public static void ProcessReplayResponse(BaseResponse baseResponse)
        {
            BattleReplayResponse response = baseResponse.GetExtension(BattleReplayResponse.Cmd);
            // A missing replay is told to the player by the request that asked for it.
            if (!response.HasReplay)
            {
                Logger.Warning("BattleCommands.ProcessReplayResponse: no replay");
                return;
            }

            Main.Instance.SceneController.GoToBattle(BattleData.CreateForReplay(response.Replay), ResourcesCollection.CreateEmpty());
        }

        /// <summary>
        /// The server's changes after a battle's result: its rewards are given.
        /// </summary>
        public static void ProcessBattleResult(BaseResponse baseResponse)
        {
            RewardsManager.Give(baseResponse.GetExtension(BattleResultResponse.Cmd).AttackerChanges.RewardsList);
        }

        /// <summary>
        /// The tutorial battle is kept as a replay on the server: it is asked for and played.
        /// </summary>
        public static void ProcessTutorialBattle(BaseResponse baseResponse)
        {
            SendGetReplayWithDefaultErrorMessage(baseResponse.GetExtension(TutorialBattleReplayIdResponse.Cmd).ReplayId);
        }

        public static void ShowDefaultNoReplayMessage()
        {
            Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.AttackLog.Replay.Not.Exists"));
        }

        public static void SendGetReplayWithDefaultErrorMessage(long replayId)
        {
            SendGetReplayWithCustomErrorHandler(replayId, ShowDefaultNoReplayMessage);
        }

        /// <summary>
        /// The replay is played by the response's own handler; onError runs when the request fails
        /// or the server answers without the replay.
        /// </summary>
        public static void SendGetReplayWithCustomErrorHandler(long replayId, Action onError)
        {
            var request = new ExtendedGameRequest<ReplayIdRequest>(BaseRequest.Types.Type.GET_BATTLE_REPLAY,
                ReplayIdRequest.Cmd, new ReplayIdRequest(replayId));
            request.SetAnyResponseCompleteDelegate(response =>
                {
                    BattleReplayResponse replay = response.GetExtension(BattleReplayResponse.Cmd);
                    if (replay == null || !replay.HasReplay)
                    {
                        onError();
                    }
                },
                error =>
                {
                    Logger.Warning("BattleCommands.SendGetReplay: " + error);
                    onError();
                });
            ServerConnector.Instance.Send(request);
        }

        public static void SendScoutRevenge(int battleTime, int attackerId)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<RevengeBattleRequest>(BaseRequest.Types.Type.SCOUT_REVENGE_REQUEST,
                RevengeBattleRequest.Cmd, new RevengeBattleRequest(attackerId, battleTime)));
        }

        public static void SendAttackRevenge(int battleTime, int attackerId, Action<BaseResponse> onResponse, Action<string> onError)
        {
            var request = new ExtendedGameRequest<RevengeBattleRequest>(BaseRequest.Types.Type.ATTACK_REVENGE_REQUEST,
                RevengeBattleRequest.Cmd, new RevengeBattleRequest(attackerId, battleTime));
            request.SetAnyResponseCompleteDelegate(onResponse, onError);
            ServerConnector.Instance.Send(request);
        }

        public static void TravelPointRequest(int pointId, BattleTaskType taskType, Action<BaseResponse> onResponse, Action<string> onError)
        {
            var request = new ExtendedGameRequest<ServerInteraction.TravelPointRequest>(BaseRequest.Types.Type.ATTACK_PLAYER,
                ServerInteraction.TravelPointRequest.Cmd, new ServerInteraction.TravelPointRequest(pointId));
            request.SetAnyResponseCompleteDelegate(onResponse, onError);
            ServerConnector.Instance.Send(request);
        }

        /// <summary>
        /// time is the battle time of the cast.
        /// </summary>
        public static void SendUsePlayerAbilityRequest(int objectAbilityId, int targetId, double time)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<UsePlayerAbilityRequest>(BaseRequest.Types.Type.USE_PLAYER_ABILITY_IN_BATTLE,
                UsePlayerAbilityRequest.Cmd, new UsePlayerAbilityRequest(objectAbilityId, targetId, (float)time)));
        }
    }
}
