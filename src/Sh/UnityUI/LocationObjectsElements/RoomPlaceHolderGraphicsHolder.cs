/*
 * Anchored room placeholder showing either a build icon or a stack label with optional left and
 * right connectors, ranked ROOM_PLACEHOLDER, the lowest sort order.
 */
using System;
using Sh.UnityUI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.LocationObjectsElements
{
	public class RoomPlaceHolderGraphicsHolder : AnchoredUiObject
	{
		[SerializeField]
		private Image _buildIcon;
		[SerializeField]
		private Text _possibleStackLabel;
		[SerializeField]
		private RectTransform _leftConnector;
		[SerializeField]
		private RectTransform _rightConnector;

		/// <summary>
		/// Always true, so Init keeps it on the given canvas and the tutorial hide and show calls
		/// never move it.
		/// </summary>
		public override Boolean MustShowInTutorialView => true;

		public void InitAsBuild()
		{
			SetSortOrder(SortOrder.ROOM_PLACEHOLDER);
			_buildIcon.gameObject.SetActive(true);
			_possibleStackLabel.gameObject.SetActive(false);
			_leftConnector.gameObject.SetActive(false);
			_rightConnector.gameObject.SetActive(false);
		}

		public void InitAsStackable(Boolean rightStack, Boolean leftStack)
		{
			SetSortOrder(SortOrder.ROOM_PLACEHOLDER);
			_buildIcon.gameObject.SetActive(false);
			_possibleStackLabel.gameObject.SetActive(true);
			_leftConnector.gameObject.SetActive(leftStack);
			_rightConnector.gameObject.SetActive(rightStack);
		}
	}
}
