/*
 * Hosts the chat as a draggable panel whose message content is created when it opens and destroyed
 * when it closes. Callers get an IChatLifeCycle from InstantiateChatPanel, and its Show, Hide,
 * counter and context-button calls are forwarded to this panel. Opening comes from ShowChat, a
 * begin-open event or a drag event, and creates one ChatPanelContent under the container, handing
 * it the shared input panel. OnCloseEnd hides the input and destroys that content, so a non-null
 * _chatPanelContent means the chat is open. On devices with horizontal safe-area fields, two
 * button graphics are swapped between the open and closed states.
 */
using System;
using Sh.UnityUI.Screens;
using static Sh.UnityUI.Screens.MainScreen;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
	public class ChatPanel : GuiBase
	{
		[SerializeField] private ChatPanelContent _chatPanelContentPrefab;
		[SerializeField] private ChatInputPanel _inputPanel;
		[SerializeField] private Transform _chatContainer;
		[SerializeField] private ChatDraggablePanel _chatDraggablePanel;
		[SerializeField] private Button _chatButton;
		[SerializeField] private global::Sh.UnityUI.Screens.CompositeMainScreenCounter _counter;
		
		[SerializeField] private RectTransform _closedIphoneXButtonGraphics;
		[SerializeField] private RectTransform _usualButtonGraphics;
		[SerializeField] private int _iPhoneXButtonOffset;

		private ChatPanelContent _chatPanelContent;
		private LifeCycle _lifeCycle;
		private bool _horizontalFields;
		private bool _bottomField;

		/// <summary>
		/// The returned lifecycle is the one Awake creates, so the panel must already be awake when
		/// the factory call returns.
		/// </summary>
		public static IChatLifeCycle InstantiateChatPanel(Transform parent)
		{
			return Main.Instance.GuiFactory.CreateGuiInParent<ChatPanel>(parent)._lifeCycle;
		}

		/// <summary>
		/// Starts with the input inactive, empty and hidden. It picks the button graphic from the
		/// safe-area check: the usual graphic without horizontal fields, and the closed iPhone X
		/// graphic with them. The dialog subscription made here is undone in OnDestroy.
		/// </summary>
		private void Awake()
		{
			_inputPanel.gameObject.SetActive(false);
			_inputPanel.TextChanged(string.Empty);
			_inputPanel.SetVisibility(false, true);

			Main.Instance.GuiManager.OnShowDialog += OnShowDialog;
			_lifeCycle = new LifeCycle(this);

			_horizontalFields = DeviceUtils.SafeArea.HasHorizontalFields();
			_bottomField = DeviceUtils.SafeArea.HasBottomField();

			_usualButtonGraphics.gameObject.SetActive(!_horizontalFields);
			_closedIphoneXButtonGraphics.gameObject.SetActive(_horizontalFields);
		}

		private void OnEnable()
		{
			// Both begin-open and drag route to OnBeginOpen, which returns early once content
			// exists. A drag that fires many times therefore still creates content only once.
			_chatDraggablePanel.OnBeginOpen += OnBeginOpen;
			_chatDraggablePanel.OnChatDrag += OnBeginOpen;
            _chatDraggablePanel.OnCloseEnd += OnCloseEnd;
		}

		private void OnDisable()
		{
			_chatDraggablePanel.OnBeginOpen -= OnBeginOpen;
			_chatDraggablePanel.OnChatDrag -= OnBeginOpen;
			_chatDraggablePanel.OnCloseEnd -= OnCloseEnd;
		}

        /// <summary>
        /// Raises the lifecycle's OnDestroy before dropping it, so holders of the IChatLifeCycle
        /// hear about the destruction. Clearing the field keeps a second call from notifying twice.
        /// </summary>
        private void OnDestroy()
        {
	        Main.Instance.GuiManager.OnShowDialog -= OnShowDialog;
	        if (_lifeCycle != null)
	        {
		        _lifeCycle.NotifyDestroy();
		        _lifeCycle = null;
	        }
        }

        public void TrySetCounter(int count)
        {
	        _counter.SetCount(count);
        }

        /// <summary>
        /// Activates the input and creates the content before the draggable panel is told to show,
        /// so the content exists while the panel opens.
        /// </summary>
        private void ShowChat()
		{
			_inputPanel.gameObject.SetActive(true);
			OnBeginOpen();
			_chatDraggablePanel.Show();
		}

		private void HideChat()
		{
			_chatDraggablePanel.Hide();
		}

		/// <summary>
		/// The guard keeps one content instance per open session. Zeroing both offsets stretches
		/// the content to fill the container. With horizontal fields, the usual graphic replaces
		/// the closed one. With a bottom field as well, it is placed at x = _iPhoneXButtonOffset;
		/// for example, an offset of 40 gives an anchored position of (40, 0).
		/// </summary>
		private void OnBeginOpen()
		{
			if (_chatPanelContent != null)
			{
				return;
			}

			_inputPanel.gameObject.SetActive(true);

			_chatPanelContent = Instantiate(_chatPanelContentPrefab, _chatContainer, false);

			_chatPanelContent.RectTransform.offsetMax = Vector2.zero;
			_chatPanelContent.RectTransform.offsetMin = Vector2.zero;

			_chatPanelContent.Init(_inputPanel);

			if (_horizontalFields)
			{
				_usualButtonGraphics.gameObject.SetActive(true);
				_closedIphoneXButtonGraphics.gameObject.SetActive(false);

				if (_bottomField)
				{
					_usualButtonGraphics.anchoredPosition = new Vector2(_iPhoneXButtonOffset, 0f);
				}
			}
		}

		/// <summary>
		/// Hides the input and the panel even when no content exists, so it also serves as a forced
		/// reset. Only when content existed is it destroyed and, with horizontal fields, the
		/// closed-state graphic restored.
		/// </summary>
		private void OnCloseEnd()
		{
			_inputPanel.SetVisibility(false, true);
			
			_inputPanel.gameObject.SetActive(false);
			_chatDraggablePanel.HideForce();

			if (_chatPanelContent == null)
			{
				return;
			}

			Destroy(_chatPanelContent.gameObject);
			_chatPanelContent = null;
			
			if (_horizontalFields)
			{
				_usualButtonGraphics.gameObject.SetActive(false);
				_closedIphoneXButtonGraphics.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Whenever a dialog appears, any open keyboard is closed without sending. Dialogs whose
		/// ShouldCloseChat is true also close the chat fully.
		/// </summary>
		private void OnShowDialog(BaseDialog dialog)
		{
			if (_chatPanelContent != null)
			{
				_chatPanelContent.HideKeyboardAndSendMessageIfNeeded(false);
			}

			if (dialog.ShouldCloseChat())
			{
				_chatDraggablePanel.HideForce();
                OnCloseEnd();
            }
		}
		
		/// <summary>
		/// Submit and text-change events are ignored while the chat is closed, because no content
		/// exists to receive them.
		/// </summary>
		public void OnSubmitClicked()
		{
			if (_chatPanelContent != null)
			{
				_chatPanelContent.OnEndEditMessage();
			}
		}

		public void OnMessageTextChanged(string text)
		{
			if (_chatPanelContent != null)
			{
				_chatPanelContent.OnMessageTextChanged(text);
			}
		}
		
		public void OnClosedIPhonedXButtonClicked()
		{
			_usualButtonGraphics.gameObject.SetActive(false);
			ShowChat();
		}

		/// <summary>
		/// Adapter that exposes the panel through IChatLifeCycle by holding the panel and
		/// forwarding each call to it.
		/// </summary>
		private class LifeCycle : IChatLifeCycle
		{
			private readonly ChatPanel _chat;

			public LifeCycle(ChatPanel chat)
			{
				_chat = chat;
			}
			
			public event Action<IChatLifeCycle> OnDestroy;

			public void Show()
			{
				_chat.ShowChat();
			}

			public void Hide()
			{
				_chat.HideChat();
			}

			public bool IsShowNow()
			{
				// Reports open only while the draggable panel still exists under Unity's null
				// check and says it is open.
				return _chat._chatDraggablePanel != null && _chat._chatDraggablePanel.IsOpen;
			}

			/// <summary>
			/// Packages the chat button and counter with the Chat button type so a main screen can
			/// place them as its chat context button.
			/// </summary>
			public MainScreen.ContextButton CreateContextButton()
			{
				return new MainScreen.ContextButton
				{
					type = ButtonType.Chat,
					button = _chat._chatButton,
					counter = _chat._counter
				};
			}

			public void SetCounter(int value)
			{
				if (_chat != null)
				{
					_chat.TrySetCounter(value);
				}
			}

			public void NotifyDestroy()
			{
				OnDestroy?.Invoke(this);
			}
		}
	}
}
