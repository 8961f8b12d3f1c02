/*
 * Holds the settings controls that the full and tutorial settings dialogs share: audio and
 * vibration toggles, the language button, the accounts button and the user id. Subclasses must
 * call AwakeBase from Awake and OnDestroyBase from OnDestroy, because AwakeBase subscribes to the
 * account-linked event and OnDestroyBase unsubscribes. The toggle handlers write straight to the
 * audio and vibration settings, so changes apply at once with no save step.
 */
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.Screens;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UI
{
	public class SettingsDialogBase : BaseDialog
	{
		[SerializeField] private Text _userIdText;

		[Header("Toggles")] [SerializeField] private Toggle _musicEnabledToggle;
		[SerializeField] private Toggle _soundEnableToggle;
		[SerializeField] private Toggle _vibroEnableToggle;

		[Header("Language")] [SerializeField] private Button _selectLanguageButton;
		[SerializeField] private Text _selectLanguageButtonText;

		[Header("Accounts")]
		[SerializeField] private AccountButton _accountsButton;

		[Header("Debug")] [SerializeField] private GameObject _resetGameButton;
		[SerializeField] private GameObject _sendLogButton;

		public override bool AllowedInTutor
		{
			get { return true; }
		}

		public override bool StopsTutor
		{
			get { return true; }
		}

		protected void AwakeBase()
		{
			_resetGameButton.SetActive(false);
			_sendLogButton.SetActive(false);

			UpdateLanguageButtonView(Localization.CurrentLocale);

			_musicEnabledToggle.isOn = Main.Instance.Audio.MusicEnabled;
			_soundEnableToggle.isOn = Main.Instance.Audio.SoundsEnabled;
			// Without vibration support the toggle is hidden, and its isOn keeps the value set in
			// the prefab.
			if (!VibroHelper.SupportsVibro)
			{
				_vibroEnableToggle.gameObject.SetActive(false);
			}
			else
			{
				_vibroEnableToggle.isOn = VibroHelper.VibroEnabled;
			}

			// The accounts button is on when at least one account is linked. The same test runs
			// again after each successful link.
			_accountsButton.SetTurned(AccountsManager.Instance.LinkedAccounts.Count > 0);

			_userIdText.text = Game.Id.ToString();

			LinkGameCommand.OnAccountSuccessfullyLinked += OnAccountSuccessfullyLinked;
		}

		protected void OnDestroyBase()
		{
			LinkGameCommand.OnAccountSuccessfullyLinked -= OnAccountSuccessfullyLinked;
		}

		private void OnAccountSuccessfullyLinked(AccountData accountData)
		{
			_accountsButton.SetTurned(AccountsManager.Instance.LinkedAccounts.Count > 0);
		}

		private void UpdateLanguageButtonView(Locale currentLocale)
		{
			_selectLanguageButtonText.text = currentLocale.NativeName;
		}

		public void OnAccountsClick()
		{
			Main.Instance.GuiManager.ShowDialog<AccountsDialogLinkage>();
		}

		public void OnSupportClick()
		{
			MRGSWrapper.OpenSupport();
		}

		public void OnMusicSwitched(bool isOn)
		{
			Main.Instance.Audio.MusicEnabled = isOn;
		}

		public void OnSoundSwitched(bool isOn)
		{
			Main.Instance.Audio.SoundsEnabled = isOn;
		}

		public void OnVibroSwitched(bool isOn)
		{
			VibroHelper.VibroEnabled = isOn;
			// A short vibration confirms the switch only when vibration is turned on.
			if (isOn)
			{
				VibroHelper.Vibrate(VibroPattern.LIGHT_NORMAL);
			}
		}

		public void SelectLanguage()
		{
			// With one locale or none there is nothing to choose, so the language dialog stays
			// closed.
			if (Localization.Locales.Count <= 1)
			{
				return;
			}

			Main.Instance.GuiManager.ShowDialog<SelectLanguageDialog>();
		}

		public void OnDebugReset()
		{
		}

		public void OnSendLog()
		{
			ErrorHandler.Instance.ManualSendLogToServer();
		}
	}
}
