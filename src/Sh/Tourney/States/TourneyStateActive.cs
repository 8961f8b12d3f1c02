/*
 * Active tourney state: loads full or incremental tourney info from the server state, tracks when
 * the current phase ends, polls the server for fresh state and checks attack requests.
 * LoadFromServer compares phase and battle counts before and after loading to raise PhaseChanged
 * and NewBattles. UpdateGameTime polls at the normal interval, then at the fast one once the phase
 * end time has passed. A nested calculator estimates latency from the send and reply times of
 * those polls and moves the phase end time earlier by that amount.
 */
using System;
using System.Linq;
using Sh.Data;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.Utils;
using UnityEngine;
using Log = Sh.Utils.Log;
namespace Sh.Tourney.States
{
    public class TourneyStateActive : AbstractTourneyStateWithUiHelper
    {
        /// <summary>
        /// Poll interval while the phase is still running.
        /// </summary>
        private const int RefreshStateInterval = 5;
        /// <summary>
        /// Poll interval once the phase end time has passed and a new phase is awaited.
        /// </summary>
        private const int RefreshStateIntervalFast = 2;
        private readonly TourneyInfo _tourneyInfo = new TourneyInfo();
        /// <summary>
        /// Replaced with a new counter, not reconfigured, when the interval switches.
        /// </summary>
        private TimeIntervalCounter _sendCommandCounter = new TimeIntervalCounter(RefreshStateInterval);
        private int _phaseEndTime;
        private bool _switchedToFastRefresh;
        private bool _refreshRequestSent;
        /// <summary>
        /// Recomputed on each load from the battles of the last phase.
        /// </summary>
        private bool _playerHadAttackedThisPhase;
        private readonly TimeCorrectionCalculator _correctionCalculator = new TimeCorrectionCalculator();
        /// <summary>
        /// Null until the first LoadFromServer; GetRewardSettings reads it.
        /// </summary>
        private TourneyParticipationDetails _participationDetais;

        public event Action NewBattles;
        public event Action PhaseChanged;

        public override bool CanBeLoadedFrom(TourneyState data)
        {
            return data.Type == TourneyStateType.TOURNEY_STATE_ACTIVE;
        }

        public override void LoadFromServer(TourneyState data)
        {
            var newData = data.GetExtension(ServerInteraction.TourneyStateActive.Ext);
            var prevPhasesCount = _tourneyInfo.PhasesCount;
            var prevBattlesCount = _tourneyInfo.BattlesCount;
            _participationDetais = newData.ParticipationDetails;
            // Full info replaces what is held, otherwise a change is merged; with neither, the
            // info stays as it was but the phase end time is still recomputed.
            if (newData.HasFullInfo)
            {
                if (!newData.FullInfo.ParticipantsNullOrEmpty)
                {
                    // A participant with no score for victory is only logged, and loading goes on.
                    var anyZeroScoreParticipant =
                        newData.FullInfo.ParticipantsList.Any(participant => !participant.HasScoreForVictory);
                    if (anyZeroScoreParticipant)
                    {
                        Log.Logger.Error("TourneyStateActive.LoadFromServer no score for victory in participant");
                    }
                }
                _tourneyInfo.Load(newData.FullInfo);
            }
            else if (newData.HasInfoChange)
            {
                _tourneyInfo.Merge(newData.InfoChange);
            }
            _playerHadAttackedThisPhase =
                _tourneyInfo.GetBattlesInLastPhase().Any(info => info.AttackerId == Game.Id);
            // ResponseGot is called here and from the request callback; whichever runs first uses
            // the pending send time, and the other returns early.
            _correctionCalculator.ResponseGot();
            // Example: server time 1000, 60 remaining and a correction of -1 give an end time of
            // 1059.
            _phaseEndTime = GameTime.ServerTime + newData.PhaseRemainTime + _correctionCalculator.GetCorrection();

            if (PhaseChanged != null && prevPhasesCount != _tourneyInfo.PhasesCount)
            {
                PhaseChanged();
            }
            if (NewBattles != null && prevBattlesCount != _tourneyInfo.BattlesCount)
            {
                NewBattles();
            }
        }

        public override void UpdateGameTime()
        {
            // On first passing the phase end, switches to the fast counter and forces an immediate
            // check; it switches back once a newer, later end time is loaded.
            if (GameTime.ServerTime >= _phaseEndTime && !_switchedToFastRefresh)
            {
                _switchedToFastRefresh = true;
                _sendCommandCounter = new TimeIntervalCounter(RefreshStateIntervalFast);
                _sendCommandCounter.ForceNextCheck();
            }
            else if (GameTime.ServerTime < _phaseEndTime && _switchedToFastRefresh)
            {
                _switchedToFastRefresh = false;
                _sendCommandCounter = new TimeIntervalCounter(RefreshStateInterval);
            }

            // Only one state request is in flight at a time, and the counter restarts from the
            // moment of sending.
            if (!_refreshRequestSent && _sendCommandCounter.Check())
            {
                _refreshRequestSent = true;
                _correctionCalculator.RequestSent();
                TourneyCommands.RequestState(_tourneyInfo.GetTourneyVersion(), OnStateResponseOrError, OnStateResponseOrError);
                _sendCommandCounter.Reset();
            }
        }

        private void OnStateResponseOrError(object something)
        {
            _correctionCalculator.ResponseGot();
            _refreshRequestSent = false;
        }

        /// <summary>
        /// Turns the round trip of a state request into a whole-number, non-positive shift of the
        /// phase end time.
        /// </summary>
        private class TimeCorrectionCalculator
        {
            /// <summary>
            /// A smaller shift is only adopted when it is at least this much above the current one;
            /// a larger shift is adopted at once.
            /// </summary>
            private const int SetNewPositiveThreshold = 3;

            private int _correction;
            private long? _sendMilliseconds;

            public int GetCorrection()
            {
                return _correction;
            }

            public void RequestSent()
            {
                _sendMilliseconds = GameTime.MillisecondsFromStart;
            }

            public void ResponseGot()
            {
                if (_sendMilliseconds == null)
                {
                    return;
                }

                var difference = GameTime.MillisecondsFromStart - _sendMilliseconds.Value;
                // Half the round trip, converted to whole seconds and negated; integer division
                // truncates. Example: 4500 ms gives 4500/2000 = 2, so -2.
                var newCorrection = -(int)(difference / 2000);
                // Example: with a current -2, a new -1 differs by 1 < 3 and is rejected, while a
                // new -3 is taken at once.
                var newValueIsGood = newCorrection < _correction || newCorrection - _correction >= SetNewPositiveThreshold;
                if (newValueIsGood)
                {
                    _correction = newCorrection;
                }
                _sendMilliseconds = null;
            }
        }

        protected override void OnExitInner()
        {
        }

        protected override void OnEnterInner()
        {
        }

        public TourneyInfo GetInfo()
        {
            return _tourneyInfo;
        }

        public bool PlayerHadAttackedThisPhase()
        {
            return _playerHadAttackedThisPhase;
        }

        /// <summary>
        /// The checks run in order, and the first one that fails logs and stops the attack.
        /// </summary>
        public void Attack(int participantId)
        {
            if (PlayerHadAttackedThisPhase())
            {
                Log.Logger.Error("TourneyStateActive.Attack player already attacked this phase");
                return;
            }
            if (_tourneyInfo.PlayerHadAttackedParticipant(participantId))
            {
                Log.Logger.Error("TourneyStateActive.Attack player already attacked concrete participant");
                return;
            }
            if (PhaseFinished())
            {
                Log.Logger.Error("TourneyStateActive.Attack timed out");
                return;
            }
            if (participantId == Game.Id)
            {
                Log.Logger.Error("TourneyStateActive.Attack cannot attack self");
                return;
            }
            Main.Instance.SceneController.StartGoToBattle(
                LoadingTasksFactory.CreateGoToTourneyBattleTask(participantId, GetCurrentPhaseNumber())
            );
            // The panel is refreshed only if it is showing, since attacking changes its text.
            Manager.NotificationPanelController.RefreshIfDisplayed();
        }

        private int GetCurrentPhaseNumber()
        {
            return _tourneyInfo.GetLastPhaseNumber();
        }

        public int GetTimeToPhaseEnd()
        {
            var timeLeft = _phaseEndTime - GameTime.ServerTime;
            // Clamped at zero, so PhaseFinished turns true exactly when the end time is reached.
            return Mathf.Max(0, timeLeft);
        }

        public bool IsLastPhase()
        {
            // Compares the phases received against the configured phase count.
            return GetInfo().PhasesCount >= DataHelper.Tourney.PhasesCount;
        }

        public bool PhaseFinished()
        {
            return GetTimeToPhaseEnd() <= 0;
        }

        protected override TourneyStateUiHelper CreateUiHelper()
        {
            return new TourneyStateActiveUiHelper(this);
        }

        public TourneyRewardsByParticipate GetRewardSettings()
        {
            return DataHelper.Tourney.GetRewardsSettings(_participationDetais.ThroneRoomGrade,
                _participationDetais.ParticipationType);
        }
    }
}
