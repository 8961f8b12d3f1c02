/*
 * Renders a clan emblem from a frame, a background tinted with a clan color and a possibly colored
 * icon, or shows a placeholder when there is no emblem. Sprite names are built by appending an id
 * and ".png" to a prefix. An instance can follow the player's clan by subscribing to its change
 * event, re-rendering when it fires and detaching on destroy.
 */
using UnityEngine;
using UnityEngine.UI;
using Sh;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UI;

namespace Scripts.UnityUI.Dialogs.Clans {
	public class ClanEmblemView : MonoBehaviour {
		private const string FrameIconId = "clanEmblemFrame";
		private const string BackgrondImageId = "clanEmblemBack";
		public const string IconId = "clanEmblemIcon";

		[SerializeField]
		Image _frame;
		[SerializeField]
		Image _back;
		[SerializeField]
		Image _icon;
		[SerializeField]
		RectTransform _content;
		[SerializeField]
		Image _emptyIcon;

		bool _subscribedToPlayerClanChanges = false;

		public void Init(ClanInfo.Types.ClanEmblem info) {
			if(info == null) {
				InitEmpty();
			} else {
				_content.gameObject.SetActive(true);
				_emptyIcon.gameObject.SetActive(false);
				// For FrameId 3 the sprite name is clanEmblemFrame3.png.
				_frame.sprite = Main.Instance.ResourcesManager.Icons.Get(FrameIconId + info.FrameId + ".png");
				SetBack(info.BackId);
				SetIcon(info.IconId);
				// SetIcon resets the tint to white, so the color is applied after it and only when
				// the emblem carries one.
				if(info.HasIconColorId) {
					SetIconColor(info.IconColorId);
				}
			}
		}

		public void SubscribeToPlayerClanChanges() {
			// The flag keeps the handler from being attached twice and tells OnDestroy whether to
			// detach it.
			if(!_subscribedToPlayerClanChanges) {
				Main.Instance.Session.ClanManager.EventDispatcher.PlayerClanChanged += OnPlayerClanChanged;
				_subscribedToPlayerClanChanges = true;
			}
		}

		protected void OnDestroy() {
			if(_subscribedToPlayerClanChanges) {
				Main.Instance.Session.ClanManager.EventDispatcher.PlayerClanChanged -= OnPlayerClanChanged;
			}
		}

		private void OnPlayerClanChanged() {
			// If the player has left the clan, the emblem stays as it was.
			if(Main.Instance.Session.ClanManager.IsPlayerInClan()) {
				Init(Main.Instance.Session.ClanManager.GetPlayerClan().Emblem);
			}
		}

		public void InitEmpty() {
			_content.gameObject.SetActive(false);
			_emptyIcon.gameObject.SetActive(true);
		}

		public void InitForDuel() {
			_frame.sprite = Main.Instance.ResourcesManager.Icons.Get(string.Format("{0}1.png", FrameIconId));
			_back.sprite = Main.Instance.ResourcesManager.Icons.Get(string.Format("{0}1.png", BackgrondImageId));
		}

		/// <summary>
		/// Shows frame and background only; the icon object is hidden and the content and
		/// placeholder visibility is left untouched.
		/// </summary>
		public void InitForBack(int frameId, int backId) {
			_frame.sprite = Main.Instance.ResourcesManager.Icons.Get(FrameIconId + frameId + ".png");
			SetBack(backId);
			_icon.gameObject.SetActive(false);
		}

		public void SetBack(int backId) {
			ClanEmblemBack clanBack = DataHelper.Clans.GetClanEmblemBack(backId);
			_back.sprite = Main.Instance.ResourcesManager.Icons.Get(clanBack.IconName + ".png");
			_back.color = UIUtils.HexToColor(DataHelper.Clans.GetClanColor(clanBack.ClanColor).UiHexColor);
		}

		public void SetIcon(int id) {
			_icon.sprite = Main.Instance.ResourcesManager.Icons.Get(IconId + id + ".png");
			_icon.color = Color.white;
		}

		public void SetIconColor(int colorId) {
			ClanColor clanColor = DataHelper.Clans.GetClanColor(colorId);
			// An unknown color id leaves the current tint in place.
			if(clanColor != null) {
				_icon.color = UIUtils.HexToColor(clanColor.UiHexColor);
			}
		}

		public Image GetFrameImage() {
			return _frame;
		}

		public void ResetIconColor() {
			_icon.color = Color.white;
		}
	}
}
