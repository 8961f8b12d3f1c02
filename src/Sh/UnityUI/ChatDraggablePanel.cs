using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Sh.UnityUI
{
	/// <summary>
	/// The chat's sliding panel: it opens from the screen edge by the button or by being dragged
	/// out, and closes back when let go short of half way.
	/// </summary>
	public class ChatDraggablePanel : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		[SerializeField] private RectTransform _panel;
		[SerializeField] private Vector2 _openPosition;
		[SerializeField] private Vector2 _closedPosition;

		public event Action OnBeginOpen;
		public event Action OnChatDrag;
		public event Action OnCloseEnd;

		public bool IsOpen { get; private set; }

		public void Show()
		{
			if (!IsOpen && OnBeginOpen != null)
			{
				OnBeginOpen();
			}

			IsOpen = true;
			_panel.anchoredPosition = _openPosition;
		}

		public void Hide()
		{
			HideForce();
			if (OnCloseEnd != null)
			{
				OnCloseEnd();
			}
		}

		/// <summary>
		/// Closes at once without telling the listeners.
		/// </summary>
		public void HideForce()
		{
			IsOpen = false;
			_panel.anchoredPosition = _closedPosition;
		}

		public void OnBeginDrag(PointerEventData eventData)
		{
			if (OnChatDrag != null)
			{
				OnChatDrag();
			}
		}

		/// <summary>
		/// Follows the pointer along the x axis, between the closed and the open position.
		/// </summary>
		public void OnDrag(PointerEventData eventData)
		{
			float min = Mathf.Min(_closedPosition.x, _openPosition.x);
			float max = Mathf.Max(_closedPosition.x, _openPosition.x);
			float x = Mathf.Clamp(_panel.anchoredPosition.x + eventData.delta.x, min, max);
			_panel.anchoredPosition = new Vector2(x, _openPosition.y);
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			float way = Mathf.Abs(_openPosition.x - _closedPosition.x);
			if (way > 0f && Mathf.Abs(_panel.anchoredPosition.x - _closedPosition.x) >= way / 2f)
			{
				Show();
			}
			else
			{
				Hide();
			}
		}
	}
}
