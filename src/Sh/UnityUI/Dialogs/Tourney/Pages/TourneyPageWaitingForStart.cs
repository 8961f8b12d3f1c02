/*
 * The page shown while a tourney waits for players. It shows the elapsed waiting time and a
 * found/maximum player count, and refreshes whenever the state reports a change in player count or
 * request state. Cancelling asks for confirmation. A paid entry must also pass a resource check
 * before the page calls LeaveTourney on the state.
 */
using System.Collections;
using Facebook.Unity;
using Sh.ServerInteraction;
using Sh.Tourney.States;
using TourneyStateWaitingForStart = Sh.Tourney.States.TourneyStateWaitingForStart;
using Sh.UI;
using Sh.UnityUI.Tutorial;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Tourney.Pages
{
    public class TourneyPageWaitingForStart : SlidingDialogPage
    {
        [SerializeField] private Text _timeText;
        [SerializeField] private Text _foundPlayersText;
        [SerializeField] private GameObject _cancelButton;

        private TourneyStateWaitingForStart _state;

        public void Init(TourneyStateWaitingForStart state)
        {
            _state = state;

            // Fills the page once before subscribing, so it is correct even if no event ever
            // fires.
            Refresh();
            _state.PlayersCountChanged += Refresh;
            _state.RequestStateChanged += Refresh;

            // The timer coroutine runs on this page, so it stops when the page is disabled or
            // destroyed.
            StartCoroutine(UpdateTimerDelayed());
        }

        public override string GetCaption()
        {
            return Localization.Get("LID.TourneyDialog.DefaultPage.Caption");
        }

        public override bool HasInfoButton()
        {
            return true;
        }

        public override void HandleInfoButton(GameObject buttonObject)
        {
            var tooltip = Main.Instance.GuiManager.ShowTooltip<SimpleTooltipWithHeaderLeftAligned>(GetComponentInParent<GuiBase>(),
                buttonObject.GetComponent<RectTransform>().position);

            tooltip.Init(
                Localization.Get("LID.TourneyDialog.Tooltip.Caption"),
                Localization.Get("LID.TourneyDialog.Tooltip.Text"));
        }

        public void OnCancelClick()
        {
            StartLeaveTourney();
        }

        private void OnDestroy()
        {
            // Unsubscribes from the state's events, since the state may outlive this page and
            // would otherwise keep calling Refresh on it.
            if (_state != null)
            {
                _state.PlayersCountChanged -= Refresh;
                _state.RequestStateChanged -= Refresh;
            }
        }

        private IEnumerator UpdateTimerDelayed()
        {
            // The loop ends once the text object has been destroyed, because Unity's null check is
            // true for destroyed objects.
            while (_timeText != null)
            {
                UpdateTimer();
                yield return new WaitForSecondsRealtime(0.5f);
            }
        }

        private void UpdateTimer()
        {
            if (_state != null)
            {
                _timeText.text = DateUtils.FormatSeconds(_state.GetTimeFromStart(), 2);
            }
        }

        private void Refresh()
        {
            if (_state == null)
                return;

            UpdateTimer();
            // Shows something like 3/10 for three of ten players.
            _foundPlayersText.text = $"{_state.GetPlayersCount()}/{_state.GetMaxPlayersCount()}";

            // Passes IsWaitingForLeaveTourney to Desaturation.SetEnabled for the cancel button, so
            // its look follows whether a leave request is pending.
            Desaturation.SetEnabled(_cancelButton, _state.IsWaitingForLeaveTourney());
        }

        private void StartLeaveTourney()
        {
            if (_state == null)
            {
                Sh.Utils.Log.Logger.Error("TourneyDialog.LeaveTourney no state");
                return;
            }

            // A leave request is already pending, so only a message is shown and no second dialog
            // opens.
            if (_state.IsWaitingForLeaveTourney())
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.TourneyDialog.WaitingPage.Wait"));
                return;
            }

            var dialog = Main.Instance.GuiManager.ShowDialog<SimpleDialog>();
            dialog.OnYesNo = result =>
            {
                if (result)
                {
                    OnLeaveTourneyConfirmed(true);
                }
            };

            // The confirmation text differs for free entries and paid entries.
            var text = _state.IsFreeParticipation()
                ? Localization.Get("LID.Tourney.ConfirmCancelDialog.Description")
                : Localization.Get("LID.Tourney.ConfirmCancelDialog.DescriptionWithResources");

            dialog.InitYesNoDialog(
                Localization.Get("LID.Tourney.ConfirmCancelDialog.Caption"),
                text,
                Localization.Get("LID.Yes"),
                Localization.Get("LID.No"));
        }

        private void OnLeaveTourneyConfirmed(bool withResourcesCheck)
        {
            // For a paid entry, the checker handles the cancel reward. If CheckAndShowDialog
            // returns false, leaving is put off; its callback calls this method again with the
            // check turned off, which then leaves.
            if (withResourcesCheck && !_state.IsFreeParticipation())
            {
                var checkerCase = Checkers.CheckerCaseFactory.CreateForCancelTourney(_state.GetRewardForCancel());
                if (!Checkers.ComplexChecker.CheckAndShowDialog(checkerCase, () => OnLeaveTourneyConfirmed(false))) return;
            }

            _state.LeaveTourney();
        }

        public override bool HasBackButton()
        {
            return false;
        }

        public override void HandleBackButton()
        {
        }
    }
}
