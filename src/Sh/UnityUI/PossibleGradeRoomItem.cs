/*
 * Lists an upgradable room with its upgrade prices laid out in a grid, and sizes both the grid and
 * the item to fit them. The show button moves the camera to the room and switches the location to
 * the selected-room state.
 */
using Sh.Rooms;
using static Sh.Settings.Resources.Types;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
	public class PossibleGradeRoomItem : MonoBehaviour
	{
		[SerializeField] private Text _roomName;
		[SerializeField] private PriceView _pricePrefab;
		[SerializeField] private GridLayoutGroup _priceGrid;

		private RoomBase _room;
		private int _gridHeight;
		private bool _multyPrice;

		public void Init(RoomBase room)
		{
			_room = room;

			_roomName.text = Localization.Get(_room.Room.Name);

			// Height grows by 55 on the first, third, fifth price and so on, once per pair of
			// prices. Three prices give a grid of 110 and an item of 190.
			var odd = true;
			_multyPrice = !_room.Room.UpgradePrice.ValuesNullOrEmpty && _room.Room.UpgradePrice.ValuesList.Count > 2;
			foreach (ResourceValue item in _room.Room.UpgradePrice.ValuesList)
			{
				var priceItem = Instantiate(_pricePrefab);
				priceItem.Init(item.Type, item.Value, Color.white);
				priceItem.transform.SetParent(_priceGrid.transform, false);
				if (odd)
					_gridHeight += 55;

				odd = !odd;
			}

			var rectTranfsorm = _priceGrid.transform as RectTransform;
			rectTranfsorm.sizeDelta = new Vector2(rectTranfsorm.sizeDelta.x, _gridHeight);

			var itemRectTranfsorm = transform as RectTransform;
			itemRectTranfsorm.sizeDelta = new Vector2(itemRectTranfsorm.sizeDelta.x, _gridHeight + 80);
		}

		public void OnShowButtonClick()
		{
			Game.Instance.CameraNavigator.TweenTo(_room.GetCenter(), 3f);
			Game.Instance.Location.SetState(Sh.LocationState.MainStateSelectedRoom.Create(_room));
		}

		public int GetHeight()
		{
			// Adds 20 when the grid holds more than two price views.
			return (int)(transform as RectTransform).sizeDelta.y + (_priceGrid.transform.childCount <= 2 ? 0 : 20);
		}

		public bool PriceMoreTwoItems()
		{
			return _multyPrice;
		}
	}
}
