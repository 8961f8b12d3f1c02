/*
 * Per-state tourney UI helper covering the tutorial start check, notification panel state, game
 * time, opening the UI, the prepare and active dialogs, and chat availability.
 */
using Sh.UnityUI.Dialogs.Tourney;
using Sh.UnityUI.Dialogs.Tourney.ActiveOrFinishedScreen;

namespace Sh.Tourney.States
{
	public interface ITourneyStateUiHelper
	{
		bool CanStartTourneyTutorial();
		TourneyNotificationPanelController.PanelState GetNotificationPanelState();
		void UpdateGameTime();
		void TryOpenUi();

		bool CanBeOpenedOnOtherLocation();

		/// <summary>
		/// Each Display method in this interface has a matching CanDisplay query next to it.
		/// </summary>
		bool CanDisplayInPrepareDialog();

		void DisplayInPrepareDialog(TourneyDialog tourneyDialog);

		bool CanDisplayInActiveDialog();
		void DisplayInActiveDialog(TourneyActiveOrFinishedDialog tourneyDialog);

		void DisplayUiUnavailableMessage();

		bool ChatAvailable();
		bool CanSendChatMessages();
	}
}
