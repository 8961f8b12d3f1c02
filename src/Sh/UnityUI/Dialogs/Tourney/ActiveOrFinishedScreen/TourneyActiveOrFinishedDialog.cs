/*
 * Shows a running tourney and keeps it current. SetActive binds the dialog to a state, hooking
 * Refresh to its battle and phase events and OnTimeStep to the global time updater. Refresh
 * rebuilds the participants block and state panel from a fresh info snapshot and then updates the
 * countdown, while OnTimeStep updates only the countdown. Unsubscribe detaches all three handlers
 * from the bound state; it runs before each rebind and on destroy.
 */
using Sh.Tourney;
using Sh.Tourney.States;
using Sh.UnityUI.Dialogs.Tourney.ActiveOrFinishedScreen.Ui;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Tourney.ActiveOrFinishedScreen
{
    /// <summary>
    /// The running tourney: the participants by place, the phase and its time left. A click on
    /// another participant attacks them, within the state's own checks.
    /// </summary>
    public class TourneyActiveOrFinishedDialog : BaseDialog
    {
        [SerializeField]
        private TourneyDialogStatePanel _statePanel;

        [SerializeField]
        private TourneyDialogParticipantsBlock _participantsBlock;

        private TourneyStateActive _state;

        public void SetActive(TourneyStateActive state)
        {
            // Detaches from any earlier state first; without this, a second SetActive would leave
            // the old state's events and a second time-step handler calling in.
            Unsubscribe();
            _state = state;
            _state.NewBattles += Refresh;
            _state.PhaseChanged += Refresh;
            Main.Instance.TimeUpdater.TimeStepPerformed += OnTimeStep;
            Refresh();
        }

        private void Refresh()
        {
            TourneyInfo info = _state.GetInfo();
            _participantsBlock.Init(info, false, OnParticipantClick);
            _statePanel.SetActiveState(info.GetLastPhaseNumber(), DataHelper.Tourney.PhasesCount, _state.PlayerHadAttackedThisPhase());
            OnTimeStep();
        }

        private void OnTimeStep()
        {
            // The flag is true once the time left reaches the threshold or drops below it.
            _statePanel.SetSecondsToPhaseEnd(_state.GetTimeToPhaseEnd(), _state.GetTimeToPhaseEnd() <= TourneyStateActiveUiHelper.DoNotHideNotificationPanelThreshold);
        }

        private void OnParticipantClick(TourneyParticipantInfo participant)
        {
            // A click on the player's own entry does nothing.
            if (participant.IsMe())
            {
                return;
            }
            // A second attack in the same phase never reaches the state; only the warning is
            // shown.
            if (_state.PlayerHadAttackedThisPhase())
            {
                _statePanel.ShowWarningOnCannotAttackInThisPhase();
                return;
            }
            _state.Attack(participant.Id);
        }

        private void Unsubscribe()
        {
            if (_state == null)
            {
                return;
            }
            _state.NewBattles -= Refresh;
            _state.PhaseChanged -= Refresh;
            Main.Instance.TimeUpdater.TimeStepPerformed -= OnTimeStep;
        }

        protected void OnDestroy()
        {
            Unsubscribe();
        }
    }
}
