/*
 * Adds a visibility rule to drag success: when the dragged item sits under a ScrollRect, its left
 * or right edge must lie horizontally within the viewport.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
	public class CrusadeManagementSlotBase : DragItemBase
	{
		protected override bool IsItemDragDoneSuccess(DragItemBase item)
		{
			if (base.IsItemDragDoneSuccess(item))
			{
				ScrollRect scroll = null;
				if (item.transform.parent != null)
				{
					scroll = item.transform.parent.GetComponentInParent<ScrollRect>();
				}

				if (scroll != null)
				{
					Vector3[] worldCorners = new Vector3[4];
					scroll.viewport.GetWorldCorners(worldCorners);
					// World corners 0 and 2 are bottom-left and top-right, giving a world-space
					// rectangle. For example, with the viewport at x 0 to 100, a slot at 90 to 130
					// passes, while a slot at -50 to -10 fails. Vertical position is not checked.
					var scrollbarRect = new Rect(worldCorners[0], worldCorners[2] - worldCorners[0]);

					item.RectTransform.GetWorldCorners(worldCorners);
					var slotRect = new Rect(worldCorners[0], (worldCorners[2] - worldCorners[0]));
					return (scrollbarRect.xMax >= slotRect.xMin && slotRect.xMin >= scrollbarRect.xMin) ||
						(scrollbarRect.xMax >= slotRect.xMax && slotRect.xMax >= scrollbarRect.xMin);
				}

				return true;
			}

			return false;
		}
	}
}
