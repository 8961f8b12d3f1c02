/*
 * Lets a player with no tourney join one, and exposes that to the no-tourney page through its UI
 * helper. StartTourney checks the price against the location's resources. On a shortfall it opens
 * a purchase or resources dialog whose callback retries StartTourney; otherwise it sends the
 * request. _isWaitingForStart blocks repeat requests until OnStartResponse or OnStartError clears
 * it. RequestStateChanged fires on send and on the answer, and the page adapter subscribes to it
 * so the join button follows the flag.
 */
using System;
using Sh.Checkers;
using Sh.Data;
using Sh.Settings;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs.Tourney;
using Sh.UnityUI.Dialogs.Tourney.ActiveOrFinishedScreen;
using Sh.UnityUI.Dialogs.Tourney.Pages;
using TourneyParticipationType = Sh.ServerInteraction.TourneyParticipationType;

namespace Sh.Tourney.States
{
    /// <summary>
    /// The player is in no tourney and may join one: free when the free tourney is available,
    /// else for tickets or food. Joining sends START_TOURNEY; the server answers with the next
    /// tourney state (waiting for start), which the manager switches to.
    /// </summary>
    public class TourneyStateNoTourney : AbstractTourneyStateWithUiHelper
    {
        /// <summary>
        /// Raised when a join request is sent and when its answer comes.
        /// </summary>
        public event Action RequestStateChanged;

        /// <summary>
        /// Set when a join request goes out and cleared by either callback. While it is set,
        /// StartTourney returns at once and the page disables its attack button.
        /// </summary>
        private bool _isWaitingForStart;

        public override bool CanBeLoadedFrom(TourneyState data)
        {
            return data.Type == TourneyStateType.TOURNEY_STATE_NO_TOURNEY;
        }

        public override void LoadFromServer(TourneyState data)
        {
            // The state carries nothing of its own; the free tourney time is common data.
        }

        public override void UpdateGameTime()
        {
        }

        protected override void OnEnterInner()
        {
        }

        protected override void OnExitInner()
        {
        }

        public bool IsWaitingForStart()
        {
            return _isWaitingForStart;
        }

        public bool NextTourneyIsFree()
        {
            return Manager.Common.IsFreeTourneyAvailable();
        }

        public ResourcesCollection GetStartTourneyPrice(TourneyParticipationType participationType)
        {
            // The paid price depends on the participation type and on the grade of the location's
            // throne room.
            return DataHelper.Tourney.GetParticipationPrice(participationType, Game.Instance.Location.Rooms.GetThroneRoomGrade());
        }

        /// <summary>
        /// Short of tickets opens their purchase (which joins once bought), short of anything else
        /// opens the not-enough-resources dialog; otherwise the join request is sent, and the price
        /// is taken once the server accepts it.
        /// </summary>
        public void StartTourney(TourneyParticipationType participationType)
        {
            // A second click while a request is in flight does nothing, so the request is never
            // sent twice.
            if (_isWaitingForStart)
            {
                return;
            }
            // A free join is priced as an empty collection rather than looked up.
            ResourcesCollection price = participationType == TourneyParticipationType.FREE
                ? new ResourcesCollection()
                : GetStartTourneyPrice(participationType);
            var resources = Game.Instance.Location.OurResources;
            if (!resources.HasEnoughResources(price))
            {
                if (participationType == TourneyParticipationType.TOURNEY_TICKET)
                {
                    // Only the ticket shortfall goes to the purchase dialog. Its callback reruns
                    // StartTourney, which checks the price again once the tickets are bought.
                    int missing = resources.GetInsufficientResources(price)[ResourceType.TOURNEY_TICKET];
                    Main.Instance.GuiManager.ShowDialog<BuyTourneyTicketsDialog>().Init(missing, () => StartTourney(participationType), true);
                }
                else
                {
                    // For food or any other paid type, the checker shows the resources dialog, and
                    // its callback also reruns the whole StartTourney.
                    CheckerCaseFactory.CreateForHasEnoughResources(price).CheckAndShowDialog(() => StartTourney(participationType));
                }
                return;
            }
            // The flag is set before sending so clicks during the request are ignored. The event
            // after it lets the page disable its button.
            _isWaitingForStart = true;
            TourneyCommands.StartTourney(participationType, response => OnStartResponse(response, price), OnStartError);
            RequestStateChanged?.Invoke();
        }

        private void OnStartResponse(BaseResponse response, ResourcesCollection price)
        {
            // Cleared on any answer, an error answer included, so the player can try again.
            _isWaitingForStart = false;
            if (response.Type != BaseResponse.Types.Type.ERROR)
            {
                // Resources are taken only after the server accepts; an error answer leaves them
                // untouched.
                Game.Instance.Location.OurResources.DeltaResources(price.Invert());
                // Any answer but the state itself is followed by a state request.
                if (response.Type != BaseResponse.Types.Type.TOURNEY_STATE)
                {
                    TourneyCommands.RequestState();
                }
            }
            RequestStateChanged?.Invoke();
        }

        private void OnStartError(string error)
        {
            // A failed send takes no resources, and clearing the flag allows another attempt.
            _isWaitingForStart = false;
            Utils.Log.Logger.Warning("TourneyStateNoTourney.StartTourney: " + error);
            RequestStateChanged?.Invoke();
        }

        protected override TourneyStateUiHelper CreateUiHelper()
        {
            return new TourneyStateNoTourneyUiHelper(this);
        }
    }

    public class TourneyStateNoTourneyUiHelper : TourneyStateUiHelper<TourneyStateNoTourney>
    {
        public TourneyStateNoTourneyUiHelper(TourneyStateNoTourney state) : base(state)
        {
        }

        public override bool CanStartTourneyTutorial()
        {
            return true;
        }

        public override TourneyNotificationPanelController.PanelState GetNotificationPanelState()
        {
            return null;
        }

        protected override DisplayType GetDisplayType()
        {
            return DisplayType.PrepareDialog;
        }

        protected override bool ShouldPreloadTourneyDialogBackground()
        {
            return true;
        }

        public override void DisplayInPrepareDialog(TourneyDialog tourneyDialog)
        {
            // The page gets a new adapter each time it is shown, and that adapter subscribes to
            // RequestStateChanged in its constructor.
            tourneyDialog.ShowPage<TourneyPageNoTourney>(SlidingDialogPageGroup.Default, page =>
            {
                page.Init(new NoTourneyPageState(State));
            }, false);
        }

        public override void DisplayInActiveDialog(TourneyActiveOrFinishedDialog tourneyDialog)
        {
            // With no tourney there is nothing for the active dialog to show, so it is hidden.
            tourneyDialog.Hide(false);
        }

        public override bool ChatAvailable()
        {
            return false;
        }

        public override bool CanSendChatMessages()
        {
            return false;
        }

        protected override string GetUiUnavailableMessage()
        {
            // An empty message makes DisplayUiUnavailableMessage show nothing.
            return string.Empty;
        }

        /// <summary>
        /// The no-tourney page's view of the state.
        /// </summary>
        private class NoTourneyPageState : TourneyPageNoTourney.TourneyPageNoTourneyState
        {
            private readonly TourneyStateNoTourney _state;

            public NoTourneyPageState(TourneyStateNoTourney state)
            {
                _state = state;
                // Forwards the state's request events to the page's own notification; Dispose
                // removes this subscription.
                _state.RequestStateChanged += CallRequestStateChanged;
            }

            public override bool NextTourneyIsFree()
            {
                return _state.NextTourneyIsFree();
            }

            public override bool IsAttackButtonDisabled()
            {
                // The join button stays disabled while a join request waits for its answer.
                return _state.IsWaitingForStart();
            }

            public override void Dispose()
            {
                _state.RequestStateChanged -= CallRequestStateChanged;
            }

            public override void OnJoinButtonClick(TourneyParticipationType participationType)
            {
                _state.StartTourney(participationType);
            }

            public override ResourcesCollection GetStartTourneyPrice(TourneyParticipationType participationType)
            {
                return _state.GetStartTourneyPrice(participationType);
            }
        }
    }
}
