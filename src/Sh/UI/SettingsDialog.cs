/*
 * Adds a graphics quality toggle, an account sign-in toggle, a support reply counter and buttons
 * that open other dialogs to the shared settings dialog. Awake runs the base setup, subscribes to
 * the authorization and support-ticket events, and calls each handler once so the buttons show the
 * current state before any event fires. OnDestroy removes the same subscriptions, and the two must
 * stay paired so no callback reaches a destroyed dialog.
 */
using Sh.ResourceLoading.Icons;
using Sh.ServerInteraction;
using Sh.UnityUI;
using Sh.UnityUI.Screens;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UI
{
	public class SettingsDialog : SettingsDialogBase
	{
		[Header("Toggles")]
		[SerializeField] private AccountButton _graphicsQualityButton;

		[SerializeField] [Header("Google play")] private GameObject _playServicesPanel;

		[SerializeField] [Header("GameCenter")] private GameObject _gameCenterPanel;
		[SerializeField] private AccountButton _googlePlayButton;

		[SerializeField] private Image _applicationIconIos;
		[SerializeField] private RawIconLoader _applicationIconLoader;

		[SerializeField] private MainScreenCounter _supportCounter;

		private void Awake()
		{
			AwakeBase();

			_graphicsQualityButton.SetTurned(DeviceUtils.GraphicsQuality == GraphicsQuality.High);
			// The quality button is grayed only when high resolution is not enabled and the
			// quality is not already High. A device already on High therefore keeps a normal
			// button and can switch back down.
			_graphicsQualityButton.SetGrayscaled(!DeviceUtils.IsHighResEnabled() && DeviceUtils.GraphicsQuality != GraphicsQuality.High);

			AuthorizationWrapper.AuthorizationStateChanged += OnAuthorizationStateChanged;

			OnAuthorizationStateChanged();

			// Awake shows the first panel and hides the second.
			_playServicesPanel.gameObject.SetActive(true);
			_gameCenterPanel.gameObject.SetActive(false);

			SupportDelegate.TicketResponse += OnSupportTicketResponse;
			OnSupportTicketResponse();
		}

		private void OnDestroy()
		{
			OnDestroyBase();
			AuthorizationWrapper.AuthorizationStateChanged -= OnAuthorizationStateChanged;
			SupportDelegate.TicketResponse -= OnSupportTicketResponse;
		}

		private void OnSupportTicketResponse()
		{
			// The counter shows 1 whenever any reply exists, not the number of replies.
			_supportCounter.SetCount(SupportDelegate.HasRepliedTickets ? 1 : 0);
		}

		private void OnAuthorizationStateChanged()
		{
			_googlePlayButton.SetTurned(AuthorizationWrapper.IsAuthorized());
		}

		public void OnGoogleButtonClick()
		{
			if (AuthorizationWrapper.IsAuthorized())
			{
				// When signed in, the click opens a logout dialog and hides this one. Init gives
				// that dialog AuthorizationWrapper.Logout to run, and its close callback reopens
				// the settings dialog.
				GooglePlayLogoutDialog dialog = Main.Instance.GuiManager.ShowDialog<GooglePlayLogoutDialog>();
				dialog.AddCloseCallback(() => { Main.Instance.GuiManager.ShowDialog<SettingsDialog>(); });
				dialog.Init(AuthorizationWrapper.Logout);
				Hide(true);
			}
			else
			{
				AuthorizationWrapper.Authenticate(AuthorizationReason.Auto, false, true);
			}
		}

		public void OnCommunityClick()
		{
			var dialog = Main.Instance.GuiManager.ShowDialog<SimpleDialog>();
			dialog.InitYesNoDialog(Localization.Get("LID.Attention"),
				Localization.Get("LID.GoToCommunityDialog.Text"),
				Localization.Get("LID.GoToCommunityDialog.Yes"),
				Localization.Get("LID.GoToCommunityDialog.No"));
			dialog.OnYesNo += (bool agreed) =>
			{
				if (agreed)
				{
					FacebookManager.OpenCommunity();
				}
			};
		}

		public void OnQuestsClick()
		{
			AchievementsHelper.OpenQuests();
		}

		public void OnChangeApplicationIconClick()
		{
			Main.Instance.GuiManager.ShowDialog<SelectApplicationIconDialog>();
		}

		public void OnAchievementsClick()
		{
			AchievementsHelper.OpenAchievements();
		}

		public void OnLeaderboardsClick()
		{
			AchievementsHelper.OpenLeaderboards();
		}

		public void OnGraphicsQualityClick()
		{
			// Switches between High and Mid only; any current quality other than High becomes
			// High.
			GraphicsQuality newQuality = DeviceUtils.GraphicsQuality == GraphicsQuality.High ? GraphicsQuality.Mid : GraphicsQuality.High;
			// A switch up to High is refused with a message when high resolution is not enabled. A
			// switch down is never blocked.
			if (newQuality == GraphicsQuality.High && !DeviceUtils.IsHighResEnabled())
			{
				string messageId = DeviceUtils.IsHighResSupportedByResolution() ||
								   !DeviceUtils.IsHighResSupportedByMemory()
					? "LID.Settings.HDQuality.UnsupportedDevice"
					: "LID.Settings.HDQuality.UnsupportedByResolutionDevice";

				Main.Instance.GuiManager.ShowMessage(Localization.Get(messageId));
				return;
			}

			DeviceUtils.SetGraphicsQualityAndReload(newQuality);		
			// Refreshes the button from the value DeviceUtils reports after the call, not from
			// newQuality.
			_graphicsQualityButton.SetTurned(DeviceUtils.GraphicsQuality == GraphicsQuality.High);
		}

		public void OnNotificationsClick()
		{
			Main.Instance.GuiManager.ShowDialog<NotificationsSettingsDialog>();
		}
	}
}
