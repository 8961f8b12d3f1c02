/*
 * Shows one chat type's messages in a carousel and manages the keyboard and input panel used to
 * write into it. SetChatType moves the message-event subscriptions, carousel data and per-type
 * controls to the new type. Init must run first, because SetChatType and the keyboard code use the
 * input panel it stores. Sending goes through _sendMessageHandler, which holds either the plain
 * chat send or the clan message-of-the-day send, and that choice also decides whether the content
 * resizes for the keyboard. Tourney and clan-war chats run coroutines that recheck the
 * open-keyboard button once sending ends, and a cooldown coroutine greys that button until sending
 * is allowed again.
 */
using Sh.ServerInteraction;
using System;
using Sh.Chat;
using Sh.Tourney.States;
using Sh.Tutorial;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
	public class ChatPanelContent : GuiBase
	{
		[SerializeField] private ChatCarousel _carousel;
		[SerializeField] private Button _openKeyboardButton;
		[SerializeField] private RectTransform _carouselTransfrom;

		[SerializeField] private ClanChatContent _clanContent;
		[SerializeField] private ChatToLastMessageButton _toLastMessageButton;

		[SerializeField] private GameObject[] _bottomPanelExtenders;

		public delegate void ChatDialogPageChangedDelegate(ChatType previousChatType, ChatType currentChatType);

		/// <summary>
		/// Static, so listeners hear page changes from every instance. On the first SetChatType
		/// from Init both arguments are the same type, because _currentChatType already holds it.
		/// </summary>
		public static event ChatDialogPageChangedDelegate OnPageChanged;
		/// <summary>
		/// Raised when the content is destroyed, or by Hide when no keyboard is open.
		/// </summary>
		public static event Action OnHided;

		/// <summary>
		/// Mirrors the last show flag passed to ManageKeyboard.
		/// </summary>
		private bool _isKeyboardOpened;
		/// <summary>
		/// Set just before new messages arrive. It is true when the list was empty or item 0, the
		/// item TryScrollToBottom targets, was visible.
		/// </summary>
		private bool _isScrollToLastMessageNeeded;
		private ChatType _currentChatType = ChatType.GLOBAL;
		private ChatInputPanel _inputPanel;
		/// <summary>
		/// Chooses what submitting does: TrySendSimpleChatMessage or TrySendMessageOfTheDay. It
		/// stays null until a keyboard is first opened, and until then a submit sends nothing.
		/// </summary>
		private Func<string, bool> _sendMessageHandler;
		private Coroutine _tourneyChatCoroutine;
		private Coroutine _clanWarChatCoroutine;
		/// <summary>
		/// Kept as the started IEnumerator so the same object can be passed to StopCoroutine.
		/// </summary>
		private System.Collections.IEnumerator _disabledSendMessageCoroutine;

		public RectTransform RectTransform { get; private set; }
		
		/// <summary>
		/// Clears the input and shows the starting chat. On devices with a bottom safe-area field
		/// it turns on the extender objects, and with horizontal fields as well it scales the
		/// content to 105% in x and y.
		/// </summary>
		public void Init(ChatInputPanel inputPanel)
		{
			_inputPanel = inputPanel;

			_inputPanel.TextChanged(string.Empty);
			_inputPanel.SetVisibility(false, false);
			
			_clanContent.UpdateMessageOfDayVisibility();
			// The chat shown first (its tab, selected in the scene, called this there).
			SetChatType(_currentChatType);

			if (DeviceUtils.SafeArea.HasBottomField())
			{
				foreach (var panelExtender in _bottomPanelExtenders)
				{
					panelExtender.SetActive(true);
				}

				if (DeviceUtils.SafeArea.HasHorizontalFields())
				{
					transform.localScale = new Vector3(1.05f, 1.05f, 1f);
				}
			}
		}

		private void OnKeyboardShown(bool show, Rect keyboardArea)
		{
			ManageKeyboard(show, keyboardArea, false);
		}

		/// <summary>
		/// RectTransform is cached here, before ChatPanel zeroes its offsets right after
		/// instantiating this content. The keyboard subscription made here is removed in OnDestroy.
		/// </summary>
		private void Awake()
		{
			Main.Instance.NativeEditBoxHandler.OnShowKeyboard += OnKeyboardShown;

			Main.Instance.Session.Chat.Global.Subscribe();

			_toLastMessageButton.Init(_carousel);

			RectTransform = GetComponent<RectTransform>();
		}

		/// <summary>
		/// Starts in the closed-keyboard layout, using a zero-height area as wide as the screen.
		/// </summary>
		protected void Start()
		{
			ManageKeyboard(false, new Rect(0, 0, Screen.width, 0), true);
			_clanContent.OnClanChatStateChanged += ManageOpenKeyboardButtonVisibility;
			Main.Instance.Session.TourneyManager.StateChanged += CheckTourneyChatState;
		}

		private static bool IsTouchScreenKeyboardSupported()
		{
			return TouchScreenKeyboard.isSupported;
		}

		/// <summary>
		/// Closing the keyboard without sending on disable keeps a half-typed message from being
		/// sent.
		/// </summary>
		protected void OnDisable()
		{
			if (_isKeyboardOpened)
			{
				HideKeyboardAndSendMessageIfNeeded(false);
			}
		}

		/// <summary>
		/// Drops every subscription, including the current chat type's message events, and
		/// announces OnHided. It then resets the keyboard layout before resuming scheduled
		/// tutorials.
		/// </summary>
		protected void OnDestroy()
		{
			Main.Instance.Session.TourneyManager.StateChanged -= CheckTourneyChatState;
			_clanContent.OnClanChatStateChanged -= ManageOpenKeyboardButtonVisibility;

			Main.Instance.NativeEditBoxHandler.OnShowKeyboard -= OnKeyboardShown;
			UnsubscribeFromCurrentChatMessages();
			OnHided?.Invoke();
			ManageKeyboard(false, Rect.zero, true);

			ScheduledTutorialEntity.Resume();
		}

		/// <summary>
		/// Decides before the list changes whether to follow new messages: if the list was empty or
		/// item 0 was on screen, the view should stay pinned there.
		/// </summary>
		private void OnBeforeNewMessages()
		{
			var messages = Main.Instance.Session.Chat.GetMessages(_currentChatType);
			_isScrollToLastMessageNeeded = (messages.Count == 0) || _carousel.IsElementVisible(messages[0], false);
		}

		/// <summary>
		/// Follows new messages only when pinned. Otherwise it refreshes with RememberRectIndex so
		/// the user's scroll position is kept. The flash plays either way.
		/// </summary>
		private void OnAfterNewMessages(System.Collections.Generic.List<IChatMessage> newMessages)
		{
			if (_isScrollToLastMessageNeeded)
			{
				TryScrollToBottom();
			}
			else
			{
				_carousel.Refresh(CarouselRefreshStrategy.RememberRectIndex);
			}
			
			_toLastMessageButton.PlayFlashEffect();
		}

		/// <summary>
		/// Both scroll calls target item 0. An empty list leaves the carousel untouched.
		/// </summary>
		private void TryScrollToBottom()
		{
			var messages = Main.Instance.Session.Chat.GetMessages(_currentChatType);
			if (messages.Count > 0)
			{
				_carousel.ScrollTo(messages[0], false);
				_carousel.SmoothScrollTo(messages[0]);
			}
		}

		private void OnMessagesRemoved()
		{
			_carousel.Refresh(CarouselRefreshStrategy.RememberRectIndex);
		}

		/// <summary>
		/// Stops any earlier restore coroutine and removes its grey before checking the current
		/// type's cooldown. When time remains, the button is greyed and a coroutine clears it one
		/// second after the end. For example, an end time of 130 at server time 100 leaves 30 and
		/// gives a 31-second wait.
		/// </summary>
		private void UpdateCooldownState()
		{
			if (_disabledSendMessageCoroutine != null)
			{
				StopCoroutine(_disabledSendMessageCoroutine);

				if (_openKeyboardButton.gameObject.activeInHierarchy)
				{
					Desaturation.SetEnabled(_openKeyboardButton.gameObject, false);
				}
			}
			
			var cooldownProvider = Main.Instance.Session.Chat[_currentChatType].GetSimpleMessageCooldown();
			if (!cooldownProvider.IsUnderCooldown())
			{
				return;
			}
			
			var cooldownEndTime = cooldownProvider.GetEndTime() - GameTime.ServerTime;
			if (cooldownEndTime <= 0)
			{
				return;
			}

			Desaturation.SetEnabled(_openKeyboardButton.gameObject, true);
			_disabledSendMessageCoroutine = RestoreOpenkeyboardAfterCooldown(cooldownEndTime + 1);
			StartCoroutine(_disabledSendMessageCoroutine);
		}

		/// <summary>
		/// The null check covers the button being destroyed during the wait.
		/// </summary>
		private System.Collections.IEnumerator RestoreOpenkeyboardAfterCooldown(int delay)
		{
			yield return new WaitForSeconds(delay);

			if (_openKeyboardButton != null)
			{
				Desaturation.SetEnabled(_openKeyboardButton.gameObject, false);
			}
		}

		/// <summary>
		/// Events are removed from the old type's container before _currentChatType changes,
		/// because UnsubscribeFromCurrentChatMessages looks the container up by that field. Clan
		/// chat gets a carousel top offset of -130 instead of -60, which leaves room for the clan
		/// content shown only there.
		/// </summary>
		public void SetChatType(ChatType chatType)
		{
			UnsubscribeFromCurrentChatMessages();

			var previousChatType = _currentChatType;
			_currentChatType = chatType;
			
			_carouselTransfrom.offsetMax = _currentChatType != ChatType.CLAN ? new Vector2(-4f, -60f) : new Vector2(-4f, -130f);

			// Switching type while the message of the day is being edited closes the keyboard
			// without sending.
			if (IsTrySendMessageOfTheDayNow())
			{
				HideKeyboardAndSendMessageIfNeeded(false);
			}

			var messages = Main.Instance.Session.Chat.GetMessages(_currentChatType);
			
			messages.OnBeforeNewMessages += OnBeforeNewMessages;
			messages.OnAfterNewMessages += OnAfterNewMessages;
			messages.MessagesRemoved += OnMessagesRemoved;

			_carousel.Init(messages.AsList(), null);
			_toLastMessageButton.SetChatType(chatType);

			_clanContent.gameObject.SetActive(_currentChatType == ChatType.CLAN);
			if (_currentChatType == ChatType.CLAN)
			{
				_clanContent.Init(this, HideKeyboardAndSendMessageIfNeeded);
			}

			// Button visibility, the tourney and clan-war watchers, scrolling and the cooldown all
			// depend on the new type, so they run after it is set.
			ManageOpenKeyboardButtonVisibility();
			CheckTourneyChatState();
			CheckClanWarState();

			TryScrollToBottom();
			UpdateCooldownState();

			OnPageChanged?.Invoke(previousChatType, _currentChatType);
		}

		/// <summary>
		/// Restarts the tourney watcher. Any running one is stopped, and a new one starts only when
		/// tourney chat is current and available. The StateChanged subscription calls this again on
		/// each tourney state change.
		/// </summary>
		private void CheckTourneyChatState()
		{
			if (_tourneyChatCoroutine != null)
			{
				StopCoroutine(_tourneyChatCoroutine);
			}

			_tourneyChatCoroutine = null;

			if (_currentChatType == ChatType.TOURNEY && Main.Instance.Session.Chat[ChatType.TOURNEY].IsAvailable())
			{
				_tourneyChatCoroutine = StartCoroutine(UpdateTourneyChatState());
			}
		}

		/// <summary>
		/// The UI helper is taken from the tourney state once, at start. The coroutine polls once
		/// per second while sending is allowed. After that it asks the tourney chat to recheck its
		/// state and updates the button.
		/// </summary>
		private System.Collections.IEnumerator UpdateTourneyChatState()
		{
			var uiHelper = Main.Instance.Session.TourneyManager.GetState().GetUiHelper();
			while (uiHelper.CanSendChatMessages())
			{
				yield return new WaitForSeconds(1f);
			}
			while (uiHelper.CanSendChatMessages())
			{
				yield return null;
			}
			_tourneyChatCoroutine = null;
			Main.Instance.Session.Chat.Tourney.CheckState();
			ManageOpenKeyboardButtonVisibility();
		}

		private void CheckClanWarState()
		{
			if (_clanWarChatCoroutine != null)
			{
				StopCoroutine(_clanWarChatCoroutine);
			}

			_clanWarChatCoroutine = null;

			if (_currentChatType == ChatType.CLAN_WAR && Main.Instance.Session.Chat[ChatType.CLAN_WAR].IsAvailable())
			{
				_clanWarChatCoroutine = StartCoroutine(UpdateClanWarChatState());
			}
		}

		/// <summary>
		/// Waits, checking once per second, until the clan-war chat's die delay reaches zero. It
		/// then waits frame by frame until that chat is no longer available, rechecks it and
		/// updates the button.
		/// </summary>
		private System.Collections.IEnumerator UpdateClanWarChatState()
		{
			while (Main.Instance.Session.ClanManager.ClanWars.ShortInfo.GetChatDieDelay() > 0)
			{
				yield return new WaitForSeconds(1f);
			}
			while (Main.Instance.Session.Chat.ClanWar.IsAvailable())
			{
				yield return null;
			}

			_clanWarChatCoroutine = null;
			Main.Instance.Session.Chat.ClanWar.CheckState();
			ManageOpenKeyboardButtonVisibility();
		}

		private void UnsubscribeFromCurrentChatMessages()
		{
			var messages = Main.Instance.Session.Chat.GetMessages(_currentChatType);
			messages.OnBeforeNewMessages -= OnBeforeNewMessages;
			messages.OnAfterNewMessages -= OnAfterNewMessages;
			messages.MessagesRemoved -= OnMessagesRemoved;
		}

		/// <summary>
		/// Keeps the flag, button, input and layout in step for one keyboard state. Unless the
		/// message of the day is being edited, the content's top offset becomes 160 (230 for clan
		/// chat) while the keyboard is shown and 0 when hidden. The carousel is given the keyboard
		/// height plus half the input's scaled height; for example, 600 + 100 × 1 / 2 = 650.
		/// </summary>
		private void ManageKeyboard(bool show, Rect keyboardArea, bool setFocus)
		{
			_isKeyboardOpened = show;

			ManageOpenKeyboardButtonVisibility();

			_inputPanel.SetVisibility(show, setFocus);

			var inputBottomHeight = _currentChatType != ChatType.CLAN ? 160 : 230;
			if (!IsTrySendMessageOfTheDayNow())
			{
				RectTransform.offsetMax = new Vector2(RectTransform.offsetMax.x, !show
					? 0f
					: inputBottomHeight);
			}

			_inputPanel.UpdateNativeRect(keyboardArea);
			_carousel.OnKeyboardShown(show, !show
				? 0
				: keyboardArea.height + _inputPanel.RectTransform.sizeDelta.y * _inputPanel.RectTransform.lossyScale.y / 2);

			HideTooltip();
		}

		/// <summary>
		/// Hidden while the keyboard is open. It is also hidden in clan chat for players outside a
		/// clan, in tourney chat unless chat is available and sending allowed, and in clan-war chat
		/// unless that chat is available.
		/// </summary>
		private void ManageOpenKeyboardButtonVisibility()
		{
			bool isOpenKeyboardButtonVisible = !_isKeyboardOpened;

			if (_currentChatType == ChatType.CLAN && !Main.Instance.Session.ClanManager.IsPlayerInClan())
			{
				isOpenKeyboardButtonVisible = false;
			}

			if (_currentChatType == ChatType.TOURNEY)
			{
				var uiHelper = Main.Instance.Session.TourneyManager.GetState().GetUiHelper();
				isOpenKeyboardButtonVisible = isOpenKeyboardButtonVisible && uiHelper.ChatAvailable() && uiHelper.CanSendChatMessages();
			}

			if (_currentChatType == ChatType.CLAN_WAR)
			{
				isOpenKeyboardButtonVisible &= Main.Instance.Session.Chat.ClanWar.IsAvailable();
			}

			_openKeyboardButton.gameObject.SetActive(isOpenKeyboardButtonVisible);
		}

		/// <summary>
		/// Always clears the temporary message of the day and hides the input. Without touch-screen
		/// keyboard support, ManageKeyboard is called here directly. Sending stops on cooldown, on
		/// a message that is empty after trimming and bad-word replacement, or when no handler is
		/// set or the handler fails. Only a successful send refreshes the cooldown display and
		/// clears the text.
		/// </summary>
		public void HideKeyboardAndSendMessageIfNeeded(bool sendMessage)
		{
			_clanContent.RemoveTempMessageOfTheDay();
			_inputPanel.SetVisibility(false, true);

			if (!IsTouchScreenKeyboardSupported())
			{
				ManageKeyboard(false, Rect.zero, true);
			}

			if (!sendMessage)
			{
				return;
			}

			var cooldownProvider = Main.Instance.Session.Chat[_currentChatType].GetSimpleMessageCooldown();
			if (cooldownProvider.IsUnderCooldown())
			{
				return;
			}

			var message = BadWordsFilter.ReplaceBadWords(_inputPanel.GetText().Trim());
			if (message.Length == 0)
			{
				return;
			}

			if (_sendMessageHandler == null || !_sendMessageHandler(message))
			{
				return;
			}

			UpdateCooldownState();

			_inputPanel.SetText(string.Empty);
			_inputPanel.TextChanged(string.Empty);
		}

		private bool TrySendSimpleChatMessage(string message)
		{
			return Main.Instance.Session.Chat.TrySendSimpleChatMessage(message, _currentChatType);
		}
		
		/// <summary>
		/// Delegate equality compares target and method, so this is true after
		/// OpenKeyboardForMessageOfTheDay has stored that handler.
		/// </summary>
		private bool IsTrySendMessageOfTheDayNow()
		{
			return _sendMessageHandler == TrySendMessageOfTheDay;
		}

		private bool TrySendMessageOfTheDay(string message)
		{
			return _clanContent.TrySendMessageOfTheDay(message);
		}
		
		/// <summary>
		/// The typed text goes both to the input and to the clan content's temporary message of the
		/// day.
		/// </summary>
		public void OnMessageTextChanged(string text)
		{
			_inputPanel.TextChanged(text);
			_clanContent.SetTempMessageOfTheDayText(text);
		}

		/// <summary>
		/// Under cooldown it shows the remaining time, never below zero, instead of opening.
		/// Leaving message-of-the-day editing clears that text so it does not carry into a normal
		/// message. The character limit switches to the chat limit.
		/// </summary>
		public void OnOpenKeyboardClicked()
		{
			var cooldownProvider = Main.Instance.Session.Chat[_currentChatType].GetSimpleMessageCooldown();
			if (cooldownProvider.IsUnderCooldown())
			{
				var cooldownEndTime = Math.Max(0, cooldownProvider.GetEndTime() - GameTime.ServerTime);
				Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Chat.SendMessage.UnderCooldown", DateUtils.FormatSeconds(cooldownEndTime, 2)));
				return;
			}

			if (IsTrySendMessageOfTheDayNow())
			{
				_inputPanel.SetText(string.Empty);
			}

			_sendMessageHandler = TrySendSimpleChatMessage;
            _inputPanel.SetCharacterLimit(DataHelper.GlobalSettings.MaxChatMessageLength);
			OpenKeyboard();
		}

		/// <summary>
		/// Text is cleared only when coming from normal chat. The current message is written after
		/// the input is shown.
		/// </summary>
		public void OpenKeyboardForMessageOfTheDay(string currentMessage)
		{
			if (!IsTrySendMessageOfTheDayNow())
			{
				_inputPanel.SetText(string.Empty);
			}

			_sendMessageHandler = TrySendMessageOfTheDay;

			_inputPanel.SetCharacterLimit(DataHelper.Clans.MaxMessageOfTheDayLength);
			
			OpenKeyboard();
			_inputPanel.SetText(currentMessage);
		}

		private void OpenKeyboard()
		{
			_inputPanel.SetVisibility(true, true);

			if (!IsTouchScreenKeyboardSupported())
			{
				ManageKeyboard(true, Rect.zero, true);
			}
		}

		public void OnEndEditMessage()
		{
			HideKeyboardAndSendMessageIfNeeded(true);
		}

		/// <summary>
		/// With the keyboard open it closes it without sending; otherwise it raises OnHided
		/// directly.
		/// </summary>
		public void Hide(bool immediate = false)
		{
			if (_isKeyboardOpened)
			{
				HideKeyboardAndSendMessageIfNeeded(false);
			}
			else
			{
				OnHided?.Invoke();
			}
		}
	}
}
