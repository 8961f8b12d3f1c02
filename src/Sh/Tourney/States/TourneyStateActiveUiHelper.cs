/*
 * Turns the active state into UI. It picks the notification panel's text and whether the panel
 * stays shown, and forces the panel into view near the phase end until the player attacks. It
 * sends display to the active dialog and shows a new-phase message, which waits until the location
 * has loaded if a tourney battle is running. It listens to PhaseChanged from OnEnter to OnExit.
 */
using Sh.ServerInteraction;
using Sh.UnityUI.Dialogs.Tourney;
using Sh.UnityUI.Dialogs.Tourney.ActiveOrFinishedScreen;
using Sh.UnityUI.GuiSystem;
using Sh.Utils;
using Sh.Utils.Log;
using UnityEngine;
namespace Sh.Tourney.States
{
    public class TourneyStateActiveUiHelper : TourneyStateUiHelper<TourneyStateActive>
    {
        /// <summary>
        /// A time to phase end at or below this value, in the same units as GetTimeToPhaseEnd,
        /// makes UpdateGameTime force the panel into view while no attack was made.
        /// </summary>
        public const int DoNotHideNotificationPanelThreshold = 30;

        public TourneyStateActiveUiHelper(TourneyStateActive state)
            : base(state)
        {
        }

        public override bool CanStartTourneyTutorial()
        {
            return false;
        }

        public override TourneyNotificationPanelController.PanelState GetNotificationPanelState()
        {
            var timeToPhaseEnd = State.GetTimeToPhaseEnd();
            var phaseEnd = State.PhaseFinished();
            var alreadyAttackedInPhase = State.PlayerHadAttackedThisPhase();
            var lastPhase = State.IsLastPhase();
            string text;
            var alwaysDisplay = false;
            // Priority: last phase done or attacked, then phase ended, then already attacked, then
            // choosing an opponent; the first three always show the panel.
            if (lastPhase && (alreadyAttackedInPhase || phaseEnd))
            {
                text = Localization.Get("LID.Tourney.Panel.WaitingForTourneyEnd");
                alwaysDisplay = true;
            }
            else if (phaseEnd)
            {
                text = Localization.Get("LID.TourneyScreen.NextPhaseWaiting");
                alwaysDisplay = true;
            }
            else if (alreadyAttackedInPhase)
            {
                text = Localization.Get("LID.Tourney.Panel.WaitingForPhaseEnd$1", DateUtils.FormatSeconds(timeToPhaseEnd));
                alwaysDisplay = true;
            }
            else
            {
                text = Localization.Get("LID.Tourney.Panel.SelectOpponent$1", DateUtils.FormatSeconds(timeToPhaseEnd));
                // Example: at 45 left the panel stays shown; at 20 this is false, but
                // UpdateGameTime then forces RefreshAndDisplay each tick.
                alwaysDisplay = timeToPhaseEnd > DoNotHideNotificationPanelThreshold;
            }
            return new TourneyNotificationPanelController.PanelState(text, alwaysDisplay);
        }

        public override void UpdateGameTime()
        {
            // Before attacking, the panel is forced into view near the phase end; otherwise it is
            // only refreshed if it is already visible.
            var shouldRefreshNotificationPanel = !State.PlayerHadAttackedThisPhase() && State.GetTimeToPhaseEnd() <= DoNotHideNotificationPanelThreshold;
            if (shouldRefreshNotificationPanel)
            {
                Manager.NotificationPanelController.RefreshAndDisplay();
            }
            else
            {
                Manager.NotificationPanelController.RefreshIfDisplayed();
            }
        }

        protected override DisplayType GetDisplayType()
        {
            return DisplayType.ActiveDialog;
        }

        protected override bool ShouldPreloadTourneyDialogBackground()
        {
            return true;
        }

        public override void DisplayInPrepareDialog(TourneyDialog tourneyDialog)
        {
            Utils.Log.Logger.Warning("TourneyStateActiveUiHelper.DisplayInPrepareDialog autohide");
            // The prepare dialog does not apply to this state, so it is hidden as soon as it is
            // asked to display.
            tourneyDialog.Hide(false);
        }

        public override void DisplayInActiveDialog(TourneyActiveOrFinishedDialog tourneyDialog)
        {
            tourneyDialog.SetActive(State);
        }

        public override bool ChatAvailable()
        {
            return true;
        }

        public override bool CanSendChatMessages()
        {
            return true;
        }

        protected override string GetUiUnavailableMessage()
        {
            return string.Empty;
        }

        public override void OnEnter()
        {
            base.OnEnter();
            // Subscribing after base.OnEnter and unsubscribing before base.OnExit keeps the
            // handler registered only between them.
            State.PhaseChanged += OnPhaseChanged;
        }

        public override void OnExit()
        {
            State.PhaseChanged -= OnPhaseChanged;
            base.OnExit();
        }

        private void OnPhaseChanged()
        {
            Manager.NotificationPanelController.RefreshAndDisplay();
            // The phase number is captured now, so a deferred message shows the phase at the time
            // of the change.
            var lastPhase = State.GetInfo().GetLastPhaseNumber();
            if (IsInTourneyBattleNow())
            {
                AfterLocationLoadedCommands.Instance.Add(() => { ShowMessage(lastPhase); });
            }
            else
            {
                ShowMessage(lastPhase);
            }
        }

        private static void ShowMessage(int lastPhaseNumber)
        {
            Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Tourney.NotificationText.NewPhase$1", lastPhaseNumber));
        }
    }
}
