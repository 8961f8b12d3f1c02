/*
 * Connects the clan chat area to clan events. It subscribes to the clan manager's dispatcher in
 * Awake and unsubscribes in OnDestroy, and each of the three events ends in a refresh of the
 * message of the day view. Init supplies the keyboard callback. Before Init runs, a clan change
 * only refreshes the view.
 */
using System;
using UnityEngine;

namespace Sh.UnityUI
{
	/// <summary>
	/// The clan part of the chat panel: the message of the day and its editing. Tells the chat when
	/// the player joins or leaves a clan; leaving closes the keyboard without sending.
	/// </summary>
	public class ClanChatContent : MonoBehaviour
	{
		[SerializeField] private MessageOfTheDayViewController _messageOfTheDay;

		private Action<bool> _hideKeyboard;

		public event Action OnClanChatStateChanged;

		public void Init(ChatPanelContent chat, Action<bool> hideKeyboard)
		{
			_hideKeyboard = hideKeyboard;
			_messageOfTheDay.Init(chat);
		}

		private void Awake()
		{
			var events = Main.Instance.Session.ClanManager.EventDispatcher;
			events.PlayerEntersOrLeavesClan += OnPlayerEntersOrLeavesClan;
			events.PlayerRoleChanged += UpdateMessageOfDayVisibility;
			events.MessageOfTheDayChanged += OnMessageOfTheDayChanged;
		}

		private void OnDestroy()
		{
			// The same handlers are removed from the same dispatcher, so a destroyed view is not
			// called by later clan events.
			var events = Main.Instance.Session.ClanManager.EventDispatcher;
			events.PlayerEntersOrLeavesClan -= OnPlayerEntersOrLeavesClan;
			events.PlayerRoleChanged -= UpdateMessageOfDayVisibility;
			events.MessageOfTheDayChanged -= OnMessageOfTheDayChanged;
		}

		public void UpdateMessageOfDayVisibility()
		{
			_messageOfTheDay.Refresh();
		}

		public void SetTempMessageOfTheDayText(string text)
		{
			_messageOfTheDay.SetTempText(text);
		}

		public void RemoveTempMessageOfTheDay()
		{
			_messageOfTheDay.RemoveTempText();
		}

		public bool TrySendMessageOfTheDay(string message)
		{
			return Main.Instance.Session.ClanManager.TrySendClanMessageOfTheDay(message);
		}

		private void OnMessageOfTheDayChanged(string message)
		{
			UpdateMessageOfDayVisibility();
		}

		private void OnPlayerEntersOrLeavesClan()
		{
			// The keyboard is hidden only when the player is now outside a clan; joining leaves it
			// as it is.
			if (_hideKeyboard != null && !Main.Instance.Session.ClanManager.IsPlayerInClan())
			{
				_hideKeyboard(false);
			}

			UpdateMessageOfDayVisibility();
			if (OnClanChatStateChanged != null)
			{
				OnClanChatStateChanged();
			}
		}
	}
}
