/*
 * Lets the player swipe the inventory panel of the enclosing UnitInfoDialog sideways. The item
 * drags itself, with its position limited to a horizontal range, and when the drag ends the
 * horizontal travel decides whether the dialog shows, hides or restores the inventory. All pointer
 * handlers ignore input that the tutorial filter does not allow.
 */
using Sh.UnityUI.Tutorial;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Sh.UnityUI
{
	public class DraggableStorage : DragItemBase
	{
		private UnitInfoDialog _dialog;
		private Vector2 _worldPositionStartTouch;

		protected override void Awake()
		{
			base.Awake();

			// The dialog is taken from the parents; CorrectPosition and OnEndDrag both use it.
			_dialog = gameObject.GetComponentInParent<UnitInfoDialog>();
		}

		public override void OnPointerDown(PointerEventData eventData)
		{
			if (!TutorialViewInputFilter.IsUiAllowed(gameObject))
			{
				return;
			}
			_pressedTime = Time.time;
		}

		public override void OnPointerUp(PointerEventData eventData)
		{
			if (!TutorialViewInputFilter.IsUiAllowed(gameObject))
			{
				return;
			}
			_pressedTime = -1;
		}

		protected override void CreateDraggedItem(Vector2 position)
		{
			if (_draggedItem != null)
			{
				return;
			}

			_draggedItem = GetDraggedObject();
			_draggedItem.transform.position = transform.position;
			_draggedItem.transform.rotation = transform.rotation;
			_draggedItem.transform.localScale = transform.localScale;
			// The point where the press started is kept in local space so later positions can be
			// shifted by it and the panel does not jump under the finger.
			_dragBeginOffset = transform.InverseTransformPoint(position);

			if (_restriction == Restriction.Horizontal)
			{
				_dragBeginOffset.y = RectTransform.anchoredPosition.y;
			}

			if (_restriction == Restriction.Vertical)
			{
				_dragBeginOffset.x = RectTransform.anchoredPosition.x;
			}

			// The starting pointer position is the reference for the swipe distance measured in
			// OnEndDrag.
			_worldPositionStartTouch = position;
		}

		protected override DragItemBase GetDraggedObject()
		{
			return this;
		}

		protected override void DragDone(bool dragSuccess)
		{
		}

		public override void CorrectPosition(Vector2 position)
		{
			var correctPosition = (Vector3)position;

			if (_restriction == Restriction.Horizontal)
			{
				Vector3 pos = RectTransform.position;
				correctPosition.y = pos.y;
			}

			if (_restriction == Restriction.Vertical)
			{
				correctPosition.x = RectTransform.position.x;
			}

			// The position is turned into dialog space, shifted by the starting offset, and its x
			// is clamped to -13..827, so the panel stays within that range.
			correctPosition = _dialog.transform.InverseTransformPoint(correctPosition) - Vector3.right * _dragBeginOffset.x;
			correctPosition.x = Mathf.Clamp(correctPosition.x, -13, 827);
			RectTransform.anchoredPosition = correctPosition;
		}

		public override void OnEndDrag(PointerEventData eventData)
		{
			if (!TutorialViewInputFilter.IsUiAllowed(gameObject))
			{
				return;
			}

			Vector2 worldPositionEndTouch = eventData.position;
			float distance = 40;

			// A travel of more than 40 to the right shows the inventory, more than 40 to the left
			// hides it, and anything smaller restores the earlier state. For example, 50 shows,
			// -50 hides and 20 restores.
			if (worldPositionEndTouch.x - _worldPositionStartTouch.x > distance)
			{
				_dialog.ShowInventory();
			}else if (_worldPositionStartTouch.x - worldPositionEndTouch.x > distance)
			{
				_dialog.HideInventory();
			}
			else
			{
				_dialog.RestoreInventoryShown();
			}

			_draggedItem = null;
		}
	}
}
