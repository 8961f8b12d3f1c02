using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
	/// <summary>
	/// The clan's message of the day at the top of the clan chat. While the player types a new one
	/// the typed text is shown instead (a preview); hiding it is remembered with the time, so the
	/// clan manager shows it again for a newer message or after the refresh period.
	/// </summary>
	public class MessageOfTheDayViewController : MonoBehaviour
	{
		[SerializeField] private GameObject _root;
		[SerializeField] private Text _text;
		[SerializeField] private RectTransform _optionsButton;

		private ChatPanelContent _chat;
		private string _tempText;

		public void Init(ChatPanelContent chat)
		{
			_chat = chat;
			Refresh();
		}

		public void Refresh()
		{
			var clans = Main.Instance.Session.ClanManager;
			bool preview = _tempText != null;
			_root.SetActive(preview || clans.ShouldShowMessageOfTheDay());
			_text.text = preview ? _tempText : clans.GetMessageOfTheDay();
			// Editing is offered only to the roles allowed to set the message.
			_optionsButton.gameObject.SetActive(clans.IsPlayerInClan() && clans.GetPlayerRole().Authorities.CanSetMessageOfTheDay);
		}

		public void SetTempText(string text)
		{
			_tempText = text;
			Refresh();
		}

		public void RemoveTempText()
		{
			_tempText = null;
			Refresh();
		}

		public void Edit()
		{
			_chat.OpenKeyboardForMessageOfTheDay(Main.Instance.Session.ClanManager.GetMessageOfTheDay());
		}

		/// <summary>
		/// An empty message removes the message of the day.
		/// </summary>
		public void Delete()
		{
			Main.Instance.Session.ClanManager.TrySendClanMessageOfTheDay(string.Empty);
		}

		public void OnOptionsClicked()
		{
			Main.Instance.GuiManager.ShowTooltip<MessageOfTheDayTooltip>(GetComponentInParent<GuiBase>(), _optionsButton.position).Init(this);
		}

		public void OnHideClicked()
		{
			SharedData.AccountDependent.SaveInt("hideMessageOfTheDayTime", GameTime.ServerTime);
			Refresh();
		}
	}
}
