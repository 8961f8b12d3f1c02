using Sh.UnityUI.Dialogs.Tourney;
using Sh.UnityUI.Dialogs.Tourney.ActiveOrFinishedScreen;

namespace Sh.Tourney.States
{
    /// <summary>
    /// What the tourney UI shows for a state: which dialog hosts it, the notification panel's text
    /// and whether its chat is open.
    /// </summary>
    public abstract class TourneyStateUiHelper : ITourneyStateUiHelper
    {
        protected enum DisplayType
        {
            None,
            PrepareDialog,
            ActiveDialog
        }

        protected static TourneyManager Manager
        {
            get { return Main.Instance.Session.TourneyManager; }
        }

        public abstract bool CanStartTourneyTutorial();

        public abstract TourneyNotificationPanelController.PanelState GetNotificationPanelState();

        public virtual void UpdateGameTime()
        {
        }

        protected abstract DisplayType GetDisplayType();

        protected abstract bool ShouldPreloadTourneyDialogBackground();

        protected abstract string GetUiUnavailableMessage();

        public abstract void DisplayInPrepareDialog(TourneyDialog tourneyDialog);

        public abstract void DisplayInActiveDialog(TourneyActiveOrFinishedDialog tourneyDialog);

        public abstract bool ChatAvailable();

        public abstract bool CanSendChatMessages();

        /// <summary>
        /// Opens the dialog the state is shown in; a state shown in none explains why.
        /// </summary>
        public void TryOpenUi()
        {
            if (!Game.IsOurNormalLocation() && !CanBeOpenedOnOtherLocation())
            {
                DisplayUiUnavailableMessage();
                return;
            }
            switch (GetDisplayType())
            {
                case DisplayType.PrepareDialog:
                    Main.Instance.GuiManager.ShowDialog<TourneyDialog>();
                    break;
                case DisplayType.ActiveDialog:
                    DisplayInActiveDialog(Main.Instance.GuiManager.ShowDialog<TourneyActiveOrFinishedDialog>());
                    break;
                default:
                    DisplayUiUnavailableMessage();
                    break;
            }
        }

        /// <summary>
        /// The tourney is opened from the player's own location only.
        /// </summary>
        public virtual bool CanBeOpenedOnOtherLocation()
        {
            return false;
        }

        public bool CanDisplayInPrepareDialog()
        {
            return GetDisplayType() == DisplayType.PrepareDialog;
        }

        public bool CanDisplayInActiveDialog()
        {
            return GetDisplayType() == DisplayType.ActiveDialog;
        }

        public void DisplayUiUnavailableMessage()
        {
            string message = GetUiUnavailableMessage();
            if (!string.IsNullOrEmpty(message))
            {
                Main.Instance.GuiManager.ShowMessage(message);
            }
        }

        /// <summary>
        /// A tourney battle is running while the battle scene, not a location, is loaded.
        /// </summary>
        protected static bool IsInTourneyBattleNow()
        {
            return !Game.LocationExists();
        }

        public virtual void OnEnter()
        {
            // The manager's first state is entered while the session and the manager are still
            // being built (the session may not be set, nor hold the manager yet); there is no panel
            // to refresh then.
            if (Main.Instance.Session != null && Main.Instance.Session.TourneyManager != null)
            {
                Manager.NotificationPanelController.RefreshIfDisplayed();
            }
        }

        public virtual void OnExit()
        {
        }
    }

    public abstract class TourneyStateUiHelper<TState> : TourneyStateUiHelper where TState : AbstractTourneyState
    {
        protected TourneyStateUiHelper(TState state)
        {
            State = state;
        }

        protected TState State { get; private set; }
    }
}
