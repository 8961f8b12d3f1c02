/*
 * Builds the loading tasks that take the player into a battle. Four of the five ways wrap a typed
 * request in an ExtendedGameRequest and hand it, with a price, to GoToBattleTask, whose Perform
 * sends it and waits for the server's answer; a duel goes through ClanCommands instead. The price
 * travels unchanged to SceneController.GoToBattle; the tourney and duel paths pass an empty
 * collection. The failure paths show the main screen before calling Finished, so the loading
 * sequence goes on with that screen already up.
 */
using Sh.Clans;
using Sh.Battle;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.UnityUI.Screens;
using Sh.Utils.Log;

namespace Sh
{
    /// <summary>
    /// The first loading step of each way into a battle: it asks the server for the battle, and the
    /// server's AttackResultResponse leads on to SceneController.GoToBattle. Any other answer or an
    /// error ends the loading and brings the main screen back.
    /// </summary>
    public static class LoadingTasksFactory
    {
        public static LoadingBaseTask CreateGoToTravelPointTask(int pointId, ResourcesCollection price)
        {
            // The same TravelPointRequest serves both travel-point paths; only the request type
            // differs, ATTACK_PVE_POINT here and ATTACK_SPECIFIC_PVE_POINT for festival points.
            return new GoToBattleTask(new ExtendedGameRequest<TravelPointRequest>(BaseRequest.Types.Type.ATTACK_PVE_POINT,
                TravelPointRequest.Cmd, new TravelPointRequest(pointId)), price);
        }

        public static LoadingBaseTask CreateGoToFestivalTravelPointTask(int pointId, ResourcesCollection price)
        {
            return new GoToBattleTask(new ExtendedGameRequest<TravelPointRequest>(BaseRequest.Types.Type.ATTACK_SPECIFIC_PVE_POINT,
                TravelPointRequest.Cmd, new TravelPointRequest(pointId)), price);
        }

        public static LoadingBaseTask CreateGoToPortalLevelTask(int level, ResourcesCollection price)
        {
            return new GoToBattleTask(new ExtendedGameRequest<PortalLevelRequest>(BaseRequest.Types.Type.ATTACK_PORTAL_LEVEL,
                PortalLevelRequest.Cmd, new PortalLevelRequest(level)), price);
        }

        public static LoadingBaseTask CreateGoToTourneyBattleTask(int participantId, int phaseNumber)
        {
            // A tourney attack has no price, so an empty ResourcesCollection goes on to the
            // battle.
            return new GoToBattleTask(new ExtendedGameRequest<AttackTourneyParticipantRequest>(BaseRequest.Types.Type.ATTACK_TOURNEY_PARTICIPANT,
                AttackTourneyParticipantRequest.Cmd, new AttackTourneyParticipantRequest(participantId, phaseNumber)), ResourcesCollection.CreateEmpty());
        }

        /// <summary>
        /// Accepting the duel starts it; a refusal (the bid was taken or withdrawn) goes back to the
        /// clan manager, which tells the player.
        /// </summary>
        public static LoadingBaseTask CreateGoToDuelBattleTask(ClanManager clanManager, long eventId, int initiatorId)
        {
            return new GoToDuelBattleTask(clanManager, eventId, initiatorId);
        }

        private class GoToBattleTask : LoadingBaseTask
        {
            private readonly GameRequest _request;
            private readonly ResourcesCollection _price;

            public GoToBattleTask(GameRequest request, ResourcesCollection price)
            {
                _request = request;
                _price = price;
            }

            protected override void Perform()
            {
                // The handlers are registered on the request before it is sent: an answer of
                // AttackResultResponse.Cmd goes to OnBattle, an error to OnError, and any other
                // response to OnOtherResponse.
                _request.SetCustomCompleteDelegate(AttackResultResponse.Cmd, OnBattle, OnError, OnOtherResponse);
                ServerConnector.Instance.Send(_request);
            }

            private void OnBattle(AttackResultResponse response)
            {
                // The battle's starting state comes from the response; the price given to the
                // factory goes along with it.
                Main.Instance.SceneController.GoToBattle(BattleData.CreateWithInitialState(response.Battle), _price);
            }

            private void OnOtherResponse(BaseResponse response)
            {
                Logger.Warning("GoToBattleTask: no battle, the server answered " + response.Type);
                Stop();
            }

            private void OnError(string error)
            {
                Logger.Warning("GoToBattleTask: " + error);
                Stop();
            }

            /// <summary>
            /// Both failure paths end here. LoadingBaseTask.Finished ignores a second call with a
            /// warning, so the task can end the loading only once.
            /// </summary>
            private void Stop()
            {
                Main.Instance.ScreenManager.ShowScreen<MainScreen>();
                Finished();
            }
        }

        private class GoToDuelBattleTask : LoadingBaseTask
        {
            private readonly ClanManager _clanManager;
            private readonly long _eventId;
            private readonly int _initiatorId;

            public GoToDuelBattleTask(ClanManager clanManager, long eventId, int initiatorId)
            {
                _clanManager = clanManager;
                _eventId = eventId;
                _initiatorId = initiatorId;
            }

            protected override void Perform()
            {
                // The first callback takes the accepted duel's battle into the scene with an empty
                // price; the second gets the refusal result.
                ClanCommands.SendAcceptDuel(_eventId, _initiatorId,
                    response => Main.Instance.SceneController.GoToBattle(BattleData.CreateWithInitialState(response.Battle), ResourcesCollection.CreateEmpty()),
                    result =>
                    {
                        Main.Instance.ScreenManager.ShowScreen<MainScreen>();
                        // Finished runs the sequence's finish callback before the clan manager
                        // hears the result, so the sequence has moved on by the time the player is
                        // told of the refusal.
                        Finished();
                        _clanManager.OnDuelOperationResult(result);
                    });
            }
        }
    }
}
