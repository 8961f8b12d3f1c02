/*
 * Fades a jump-to-latest button in while item 0 of the current chat is off screen, and out while
 * it is visible or the carousel is smooth-scrolling. Clicking smooth-scrolls to that item. Update
 * works out the wanted state every frame, and SetVisibility starts a fade coroutine only when that
 * state changes.
 */
using System.Collections;
using Sh.Chat;
using Sh.ServerInteraction;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
	public class ChatToLastMessageButton : MonoBehaviour
	{
		[SerializeField] private CanvasGroup _canvas;
		[SerializeField] private Button _button;
		[SerializeField] private Animator _flashEffectAnimator;

		private ChatCarousel _carousel;
		private ChatType _currentChatType;
		/// <summary>
		/// Target alpha of the current fade, 0 or 1; Awake seeds it from the canvas alpha.
		/// </summary>
		private float _visibilityExtreme = 1;
		/// <summary>
		/// Kept so OnEnable can resume a fade that was stopped by disabling.
		/// </summary>
		private IEnumerator _changeVisibilityRoutined;

		public void SetChatType(ChatType chatType)
		{
			_currentChatType = chatType;
			if (_changeVisibilityRoutined != null)
			{
				StopCoroutine(_changeVisibilityRoutined);
				_changeVisibilityRoutined = null;
			}
		}

		public void Init(ChatCarousel carousel)
		{
			_carousel = carousel;
		}

		/// <summary>
		/// Restarts the flash only once the current state has passed normalized time 1 and is not
		/// blending, so a burst of messages does not restart it each time.
		/// </summary>
		public void PlayFlashEffect()
		{
			if (!_flashEffectAnimator.enabled)
			{
				_flashEffectAnimator.enabled = true;
			}
			if (_flashEffectAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !_flashEffectAnimator.IsInTransition(0))
			{
				_flashEffectAnimator.Play(0);
			}
		}

		private void Awake()
		{
			_button.onClick.RemoveAllListeners();
			_button.onClick.AddListener(OnClicked);
			_visibilityExtreme = _canvas.alpha;
		}

		private void OnEnable()
		{
			if (_changeVisibilityRoutined != null)
			{
				StartCoroutine(_changeVisibilityRoutined);
			}
		}

		private ChatMessagesContainer GetMessages()
		{
			return Main.Instance.Session.Chat.GetMessages(_currentChatType);
		}
		
		/// <summary>
		/// For example, at target 0 with visibility true, the target becomes 1, any running fade
		/// stops, and a new one starts if the object is active.
		/// </summary>
		private void SetVisibility(bool visibility)
		{
			if (visibility && _visibilityExtreme == 1 || !visibility && _visibilityExtreme == 0)
			{
				return;
			}
			
			_visibilityExtreme = !visibility ? 0  : 1;
			if (_changeVisibilityRoutined != null)
			{
				StopCoroutine(_changeVisibilityRoutined);
			}
			_changeVisibilityRoutined = ChangeVisibilityRoutined();
			if (gameObject.activeInHierarchy)
			{
				StartCoroutine(_changeVisibilityRoutined);
			}
		}

		/// <summary>
		/// Each frame alpha moves by (target − alpha) × deltaTime × 10, which is about 17% of the
		/// remaining gap at 60 fps. After a fade it waits until item 0 is visible before clearing
		/// the field.
		/// </summary>
		private IEnumerator ChangeVisibilityRoutined()
		{
			if (_button != null)
			{
				_button.interactable = _visibilityExtreme == 1;
			}
			while (_canvas != null && Mathf.Abs(_canvas.alpha - _visibilityExtreme) > float.Epsilon)
			{
				_canvas.alpha = Mathf.Clamp01(_canvas.alpha + (_visibilityExtreme - _canvas.alpha) * Time.deltaTime * 10);
				yield return null;
			}
			var messages = GetMessages();
			while (messages.Count > 0 && !_carousel.IsElementVisible(messages[0], false))
			{
				yield return null;
			}
			_changeVisibilityRoutined = null;
		}

		protected void Update()
		{
			var messages = GetMessages();
			SetVisibility(!_carousel.IsSmoothScrollingNow() && messages.Count > 0 && !_carousel.IsElementVisible(messages[0], false));
		}

		private void OnClicked()
		{
			var messages = GetMessages();
			if (messages.Count > 0)
			{
				_carousel.SmoothScrollTo(messages[0]);
			}
		}
	}
}
