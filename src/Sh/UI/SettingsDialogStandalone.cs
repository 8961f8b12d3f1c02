/*
 * Settings dialog that uses volume sliders instead of on/off toggles and adds full-screen, quit
 * and language actions. It derives from BaseDialog, not SettingsDialogBase, so it repeats the
 * language and user-id setup itself. Awake copies the current volumes into the sliders and picks
 * each speaker icon. The slider handlers write the new volume to the audio object and read it back
 * to pick the icon, so the icon follows the stored volume.
 */
using Sh.ResourceLoading.Icons;
using Sh.Settings;
using Sh.UnityUI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UI
{
	public class SettingsDialogStandalone : BaseDialog
	{
		[Header("User Id")] [SerializeField] private Text _userIdText;

		[Header("Language")] [SerializeField] private Text _selectLanguageButtonText;

		[Header("Debug")] [SerializeField] private GameObject _resetGameButton;
		[SerializeField] private GameObject _sendLogButton;

		[Header("Volume")] [SerializeField] private Slider _musicVolumeSlider;
		[SerializeField] private Slider _soundVolumeSlider;

		[Header("Facebook")] [SerializeField] private Text _facebookButtonText;

		[Header("Images")] [SerializeField] private Image _soundIcon;
		[SerializeField] private Image _musicIcon;

		[Header("Sprites")] [SerializeField] private Sprite _soundOnSprite;
		[SerializeField] private Sprite _soundOffSprite;
		[SerializeField] private Sprite _musicOnSprite;
		[SerializeField] private Sprite _musicOffSprite;

		protected void Awake()
		{
			_resetGameButton.SetActive(false);
			_sendLogButton.SetActive(false);

			UpdateLanguageButtonView(Localization.CurrentLocale);

			var audio = Main.Instance.Audio;
			_musicVolumeSlider.value = audio.MusicVolume;
			_soundVolumeSlider.value = audio.SoundsVolume;

			// A volume below 0.00001 counts as muted. A slider at 0 shows the off sprite, and one
			// at 0.5 shows the on sprite.
			_soundIcon.sprite = audio.SoundsVolume < 0.00001f ? _soundOffSprite : _soundOnSprite;
			_musicIcon.sprite = audio.MusicVolume < 0.00001f ? _musicOffSprite : _musicOnSprite;

			_userIdText.text = Game.Id.ToString();
		}

		private void UpdateLanguageButtonView(Locale currentLocale)
		{
			_selectLanguageButtonText.text = currentLocale.NativeName;
		}

		public void OnMusicValueChanged(Slider slider)
		{
			var audio = Main.Instance.Audio;
			audio.MusicVolume = slider.value;

			_musicIcon.sprite = audio.MusicVolume < 0.00001f ? _musicOffSprite : _musicOnSprite;
		}

		public void OnSoundValueChanged(Slider slider)
		{
			var audio = Main.Instance.Audio;
			Main.Instance.Audio.SoundsVolume = slider.value;

			_soundIcon.sprite = audio.SoundsVolume < 0.00001f ? _soundOffSprite : _soundOnSprite;
		}

		public void OnFullScreenClick()
		{
			Screen.fullScreen = !Screen.fullScreen;
		}

		public void OnExitClick()
		{
			Application.Quit();
		}

		/// <summary>
		/// OnLanguageClick and OnSelectLanguageClick both open the language dialog. Unlike the base
		/// dialog's SelectLanguage, neither checks how many locales exist.
		/// </summary>
		public void OnLanguageClick()
		{
			Main.Instance.GuiManager.ShowDialog<SelectLanguageDialog>();
		}

		public void OnDebugReset()
		{
		}

		public void OnSendLog()
		{
			ErrorHandler.Instance.ManualSendLogToServer();
		}

		public void OnCloseClick()
		{
			Hide();
		}

		public void OnFacebookClick()
		{
		}

		public void OnSelectLanguageClick()
		{
			Main.Instance.GuiManager.ShowDialog<SelectLanguageDialog>();
		}
	}
}
