/*
 * Keeps the reason the tourney cannot be used and turns it into the message shown when the player
 * tries to open the tourney UI. Instances come only from the factory methods: they start disabled
 * and take the server's reason when one is sent. The UI helper displays in no dialog, so TryOpenUi
 * always ends in the message.
 */
using Sh.ServerInteraction;
using Sh.UnityUI.Dialogs.Tourney;
using Sh.UnityUI.Dialogs.Tourney.ActiveOrFinishedScreen;
using Reason = Sh.ServerInteraction.TourneyStateUnavailable.Types.Reason;

namespace Sh.Tourney.States
{
    /// <summary>
    /// No tourney for the player: disabled, in maintenance, or its requirements not met. The
    /// reason comes from the server; before any state it is disabled.
    /// </summary>
    public class TourneyStateUnavailable : AbstractTourneyStateWithUiHelper
    {
        private Reason _reason;

        /// <summary>
        /// Private, so every instance comes from CreateDisabled or CreateFromServer.
        /// </summary>
        private TourneyStateUnavailable(Reason reason)
        {
            _reason = reason;
        }

        public static TourneyStateUnavailable CreateDisabled()
        {
            return new TourneyStateUnavailable(Reason.TOURNEY_UNAVAILABLE_REASON_DISABLED);
        }

        public static TourneyStateUnavailable CreateFromServer(TourneyState data)
        {
            TourneyStateUnavailable state = CreateDisabled();
            // LoadFromServer keeps the disabled reason when the data has no unavailable extension
            // or no reason in it.
            state.LoadFromServer(data);
            return state;
        }

        public Reason GetReason()
        {
            return _reason;
        }

        public override bool CanBeLoadedFrom(TourneyState data)
        {
            return data.Type == TourneyStateType.TOURNEY_STATE_UNAVAILABLE;
        }

        public override void LoadFromServer(TourneyState data)
        {
            ServerInteraction.TourneyStateUnavailable unavailable = data.GetExtension(ServerInteraction.TourneyStateUnavailable.Ext);
            if (unavailable != null && unavailable.HasReason)
            {
                _reason = unavailable.Reason;
            }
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

        protected override TourneyStateUiHelper CreateUiHelper()
        {
            return new TourneyStateUnavailableUiHelper(this);
        }
    }

    public class TourneyStateUnavailableUiHelper : TourneyStateUiHelper<TourneyStateUnavailable>
    {
        public TourneyStateUnavailableUiHelper(TourneyStateUnavailable state) : base(state)
        {
        }

        public override bool CanStartTourneyTutorial()
        {
            return false;
        }

        public override TourneyNotificationPanelController.PanelState GetNotificationPanelState()
        {
            return null;
        }

        protected override DisplayType GetDisplayType()
        {
            // None sends TryOpenUi to its unavailable message instead of opening a dialog.
            return DisplayType.None;
        }

        protected override bool ShouldPreloadTourneyDialogBackground()
        {
            return false;
        }

        public override void DisplayInPrepareDialog(TourneyDialog tourneyDialog)
        {
            // Any tourney dialog that is already open is hidden, since this state has nothing to
            // show in it.
            tourneyDialog.Hide(false);
        }

        public override void DisplayInActiveDialog(TourneyActiveOrFinishedDialog tourneyDialog)
        {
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
            // Unmet requirements get their own text; every other reason shares the general one.
            return Localization.Get(State.GetReason() == Reason.TOURNEY_UNAVAILABLE_REASON_REQUIREMENTS
                ? "LID.Tourney.Unavailable.Requirements"
                : "LID.Tourney.Unavailable");
        }
    }
}
