/*
 * Main screen clan war button. It shows the battle icon while the clan is fighting, and a
 * notification when the war can be managed but no squad is on the map. It refreshes on enable and
 * listens for short clan war state changes only while enabled.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Sh.UnityUI.Dialogs.ClanWars
{
	public class ClanWarMainScreenButton : MonoBehaviour
	{
		[SerializeField] private Image _icon;
		[SerializeField] private Image _notificationIcon;
		[SerializeField] private GameObject _button;
		[SerializeField] private Sprite _clanWarSprite;
		[SerializeField] private Sprite _clanWarBattleSprite;


		private void OnEnable()
		{
			if (Main.Instance != null)
			{
				Init();
				Main.Instance.Session.ClanManager.ClanWars.Events.ShortClanWarStateChanged += ClanWarsStateChanged;
			}
		}

		private void OnDisable()
		{
			if (Main.Instance != null)
			{
				Main.Instance.Session.ClanManager.ClanWars.Events.ShortClanWarStateChanged -= ClanWarsStateChanged;
			}
		}

		private void Init()
		{
			if (Main.Instance.Session.ClanManager.ClanWars.ShortInfo.IsFighting())
			{
				_icon.sprite = _clanWarBattleSprite;
			}
			else
			{
				_icon.sprite = _clanWarSprite;
			}

			SetNotificationActive(!Main.Instance.Session.ClanManager.ClanWars.ShortInfo.SquadOnTheMap && 
						Main.Instance.Session.ClanManager.ClanWars.ShortInfo.ClanWarCanBeManaged());
		}

		private void ClanWarsStateChanged()
		{
			if (Main.Instance != null)
			{
				_button.SetActive(false);
			}
			// Stays visible only while a clan war is active. Otherwise the main screen disables
			// the active clan wars button and the icons are not refreshed.
			_button.SetActive(Main.Instance.Session.ClanManager.ClanWars.ShortInfo.IsClanWarActive());

			if (!Main.Instance.Session.ClanManager.ClanWars.ShortInfo.IsClanWarActive())
			{
				Game.Instance.GetMainScreen().DisableButton(ButtonType.ClanWarsActive);
				return;
			}
			Init();
		}

		public void SetNotificationActive(bool isActive) => _notificationIcon.gameObject.SetActive(isActive);
	}
}
