/*
 * Receives single-string callbacks from the native platform layer about authorization, push
 * notifications and advertising IDs. Errors are shown as localized messages, and a cancelled
 * sign-in is saved as a flag. ContinueAccountsProcess parses the bound account, updates aliases
 * and then either recognizes the current account or queues an account check with the server. Most
 * server work is queued to run after the location loads.
 */
using System;
using UnityEngine;
using Sh;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.UI;
using Sh.UnityUI;

namespace Sh
{
	public class AuthorizationDelegate : MonoBehaviour
	{
		/// <summary>
		/// Raised when the bound account matches the current account and Game.Id is nonzero;
		/// AchievementsHelper listens to it.
		/// </summary>
		public static event CheckAccountsCommand.DeviceAccountGameIdDelegate OnDeviceAccountGameId;
		
		public void SetOpenUdid(string openUdid)
		{
			// When offline, the ID is dropped rather than queued.
			if (!ServerConnector.Instance.IsOnline())
				return;
			
			SetOpenUdidCommand.Send(openUdid);
		}

		public void OnGameCenterDisabled(string unused)
		{
			SimpleDialog dialog = Main.Instance.GuiManager.ShowDialog<SimpleDialog>();
			dialog.InitOkDialog(
				Localization.Get("LID.GCAuthorization.GCDisabled.Title"),
				Localization.Get("LID.GCAuthorization.GCDisabled.Description"),
				Localization.Get("LID.Ok"));
		}

		public void OnGmsAuthorizationError(string errorType)
		{
			// Any error type other than the two listed shows the generic unknown-error message.
			switch (errorType)
			{
					case "NETWORK_ERROR":
						GuiFactory.ShowMessage(Localization.Get("LID.GmsAuthorization.NetworkError.Title"),
							Localization.Get("LID.GmsAuthorization.NetworkError.Text"),
							Localization.Get("LID.Ok"));
						break;

					case "SERVICE_ERROR":
						GuiFactory.ShowMessage(Localization.Get("LID.GmsAuthorization.ServiceError.Title"),
							Localization.Get("LID.GmsAuthorization.ServiceError.Text"),
							Localization.Get("LID.Ok"));
						break;

					default:
						GuiFactory.ShowMessage(Localization.Get("LID.GmsAuthorization.UnknownError.Title"),
							Localization.Get("LID.GmsAuthorization.UnknownError.Text"),
							Localization.Get("LID.Ok"));
						break;
			}
		}

		public void AuthenticationCancelled(string unused)
		{
			AccountsManager.UserCancelledAuthentication = true;
		}

		public void ContinueAccountsProcess(string idNameAlias)
		{
			// Expects at least four '|' fields: "UA|123|Name|" gives user action true, id "123"
			// and an empty alias that falls back to "Name".
			string[] parts = idNameAlias.Split( '|' );
			bool fromUserAction = parts[0] == "UA";
			string id = parts[1];
			string name = parts[2];
			string alias = parts[3];

			if (alias.Length == 0)
				alias = name;
			// The alias is recorded for the bound account type, and listeners are told the
			// authorization state changed.
			AccountsManager.Instance.SetAlias(id, AccountsManager.GetBindedAccountType(), alias);
			AuthorizationWrapper.CallStateChanged();
			
			if (id == AccountsManager.Instance.CurrentAccount.Identifier)
			{
				// Only an empty alias is filled; it is saved only if the result is non-empty,
				// since name may also be empty.
				if (AccountsManager.Instance.CurrentAccount.Alias.Length == 0)
				{
					AccountsManager.Instance.CurrentAccount.Alias = alias;
					if (AccountsManager.Instance.CurrentAccount.Alias.Length != 0)
						AccountsManager.Instance.SaveToSettings();
				}

				if (OnDeviceAccountGameId != null && Game.Id != 0)
					OnDeviceAccountGameId(Game.Id);

				if (fromUserAction)
				{
					GuiFactory.ShowMessage(Localization.Get("LID.CheckAccounts.MovingToSame.Title"),
						Localization.Get("LID.CheckAccounts.MovingToSame.Text", alias),
						Localization.Get("LID.Ok"));
				}
				return;
			}
			
			// do not call Check command until tutorial done
			if (!Main.Instance.Session.Tutorial.IsUnderMainTutorial() || fromUserAction)
			{
				// A user action bypasses the tutorial gate, and the send context records which
				// path triggered the check.
				AfterLocationLoadedCommands.Do(
						() =>
						{
							CheckAccountsCommand.Send(
								id, 
								AccountsManager.GetBindedAccountType(),
								fromUserAction ? CheckAccountsCommand.SendContext.UserAction : CheckAccountsCommand.SendContext.AuthorizationDelegate);
						});
			}
		}

		public void PushNotificationClicked(string action)
		{
			// Deferred until the location loads, so the click handler runs against a loaded game.
			AfterLocationLoadedCommands.Do(() => PushNotificationsManager.PushNotificationClicked(action));
		}

		public void SetAdvertisingId(string advertisingId)
		{
			AfterLocationLoadedCommands.Do(() => SetAdvertisingIdCommand.SendIfNecessary(advertisingId));
		}
	}
}
