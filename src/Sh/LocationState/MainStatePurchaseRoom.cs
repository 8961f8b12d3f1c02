/*
 * Lets the player place a room bought from the shop. On entry it adds a cancel button, a
 * placeholder at each free position for the room, and one over each existing room the new room
 * could stack with. A tap inside a placeholder's box runs the build checks and places the room at
 * that placeholder's lower left corner. It then charges the price, tells the shop, and moves to
 * the selected-room state, or to the default state under a tutorial. Leaving the state removes the
 * cancel button and destroys the placeholders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Audio;
using Sh.Checkers;
using Sh.Rooms;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI;
using Sh.UnityUI.LocationObjectsElements;
using Sh.UnityUI.Screens;
using UnityEngine;
using Math = System.Math;
using RectTransform = UnityEngine.RectTransform;
using Room = Sh.Settings.Room;

namespace Sh.LocationState {
	internal class MainStatePurchaseRoom : MainStateBase {
		/// <summary>
		/// Shop entry being bought; it supplies the room proto, the build checks, the price and the
		/// shop.
		/// </summary>
		private readonly RoomGoodEntity _shopGood;
		/// <summary>
		/// Placeholders built in OnEnter: the sorted free positions first, then the stackable
		/// rooms. Each transform sits at the room centre.
		/// </summary>
		private List<GameObject> _selectors;
		/// <summary>
		/// Placeholder of the last tap. StartBuildRoom is also given to the checker as a callback
		/// and reads this field again when it runs.
		/// </summary>
		private GameObject _currentSelector;

		public MainStatePurchaseRoom(RoomGoodEntity shopGood) {
			_shopGood = shopGood;
		}

		private Room RoomProto {
			get { return _shopGood.GetRoom(); }
		}

		/// <summary>
		/// Returns the first selector in list order whose box holds the point and whose input is
		/// allowed, or null. Free positions are tested before stackable rooms.
		/// </summary>
		private GameObject FindSelectorForPosition(Vector3 position) {
			foreach (GameObject selector in _selectors) {
				Vector3 px = GetSelectorPosition(selector);
				// A tap hits a selector whose box, measured from the selector's lower left corner,
				// is CellSize*StackSize*2 wide and 4 high.
				if (px.x <= position.x && px.y <= position.y
				                       && px.x + RoomProto.CellSize * RoomProto.StackSize * GameSettings.CellWidth >= position.x && px.y + GameSettings.RoomHeight >= position.y
				                       && Game.Instance.TouchHandler.IsInputAllowed(selector))
					return selector;
			}

			return null;
		}

		private Vector3 GetSelectorPosition(GameObject selector) {
			// Moves from the selector's centre to the lower left corner, the room's origin;
			// CellSize*StackSize*CellWidth/2 is half the room width.
			return selector.transform.position -
			       new Vector3(RoomProto.CellSize * RoomProto.StackSize * GameSettings.CellWidth / 2, GameSettings.RoomHeight / 2, 0);
		}

		public override void OnLocationClick(Vector2 screenPosition) {
			RoomBase underlyingRoom = Game.Instance.Location.Rooms.GetInScreenPosition(screenPosition);
			_currentSelector = FindSelectorForPosition(Game.Instance.ScreenToRoomCoordinate(screenPosition));
			// Taps on an existing room start a build only through a placeholder over it.
			if (underlyingRoom != null && _currentSelector == null)
				return;
			// A tap on empty space that misses every placeholder is also ignored, and the state
			// stays open.
			if (_currentSelector == null)
				return;
			StartBuildRoom();
		}

		private void StartBuildRoom() {
			Main.Instance.Audio.PlaySound(SoundIds.Click);
			CheckerCase checker = _shopGood.CreateCheckerForBuildRoom();
			// On a false result nothing is bought now; StartBuildRoom is handed to the checker's
			// dialog as the action to run.
			if (!ComplexChecker.CheckAndShowDialog(checker, StartBuildRoom)) return;
			RoomBase room = Game.Instance.Location.Rooms.PurchaseNewRoom(RoomProto, GetSelectorPosition(_currentSelector),
				_shopGood);
			// The price is charged by adding its inverted value to the location's resources.
			Game.Instance.Location.OurResources.DeltaResources(_shopGood.GetPrice().Invert());
			_shopGood.GetShop().PurchaseCompleted(_shopGood);
			// Under a tutorial the new room is not selected.
			Game.Instance.Location.SetState(Main.Instance.Session.Tutorial.IsUnderAnyTutorial()
				? MainStateDefault.Instance
				: MainStateSelectedRoom.Create(room));
		}

		private Vector3 GetRoomHalfSize() {
			return new Vector3(RoomProto.CellSize * RoomProto.StackSize * GameSettings.CellWidth, GameSettings.RoomHeight, 0) * 0.5f;
		}

		/// <summary>
		/// Orders free positions: those that can stack with an existing room come first, then by
		/// the squared distance of the room centre from the world origin. With half size (6, 2) and
		/// z 0, corner (0,0) gives 40 and corner (12,0) gives 328, so (0,0) sorts first.
		/// </summary>
		private int AvailableRoomPlaceholdersComparator(Vector3 lhs, Vector3 rhs) {
			bool lhsCanStack = Game.Instance.Location.Rooms.CanStackRoomToBuyWithExistingRoom(RoomProto, lhs);
			bool rhsCanStack = Game.Instance.Location.Rooms.CanStackRoomToBuyWithExistingRoom(RoomProto, rhs);
			if (lhsCanStack && !rhsCanStack)
				return -1;
			if (!lhsCanStack && rhsCanStack)
				return 1;
			Vector3 halfSize = GetRoomHalfSize();
			Vector3 lhsCenter = lhs + halfSize;
			Vector3 rhsCenter = rhs + halfSize;
			// Math.Sign turns the float difference into -1, 0 or 1, as Sort needs.
			return Math.Sign(lhsCenter.sqrMagnitude - rhsCenter.sqrMagnitude);
		}

		public override void OnEnter() {
			Game.Instance.GetMainScreen().EnableButton(ButtonType.CancelRoomPurchase,
				new List<Action> { OnCancelPurchase });
			_selectors = new List<GameObject>();
			int i;
			AnchoredUiObjectWithComponent<RoomPlaceHolderGraphicsHolder> holder;
			// These positions are lower left corners; each placeholder is centred by adding half
			// the room size.
			List<Vector3> availableRooms = Game.Instance.Location.Rooms.GetPositionsForNewRoom(RoomProto);
			availableRooms.Sort(AvailableRoomPlaceholdersComparator);
			Vector3  roomSize = new Vector3(RoomProto.CellSize * RoomProto.StackSize * GameSettings.CellWidth, GameSettings.RoomHeight, 0);
			for (i = 0; i < availableRooms.Count; ++i) {
				holder = Main.Instance.GuiFactory.CreateAnchoredUiObject<RoomPlaceHolderGraphicsHolder>();
				holder.GetComponent().InitAsBuild();
				holder.GetComponent().gameObject.name = $"RoomPlaceholder_{i}";
				Vector3 position = availableRooms[i];
				Vector3 worldPosition = new Vector3(position.x + roomSize.x / 2,
					position.y + roomSize.y / 2, GameSettings.RoomGuiZ);
				holder.GetAnchoredUiObject().Init(Main.Instance.transform, worldPosition, roomSize);
				_selectors.Add(holder.GetComponent().gameObject);
			}

			// Each existing room the new room would stack with gets a placeholder covering its own
			// size. From here on roomSize holds that room's size.
			List<RoomBase> stackableRooms = Game.Instance.Location.Rooms.GetRoomsStackAfterPurchase(RoomProto);
			foreach (RoomBase room in stackableRooms) {
				AnchoredUiObjectWithComponent<RoomPlaceHolderGraphicsHolder> stackedHolder =
					Main.Instance.GuiFactory.CreateAnchoredUiObject<RoomPlaceHolderGraphicsHolder>();
				stackedHolder.GetComponent().RectTransform.SetAsLastSibling();
				stackedHolder.FitInRoom(UIUtils.LocationUICanvas, room);
				Vector3 roomPosition = room.transform.position;
				roomSize = room.GetSizeInMeters();
				Vector3 worldPosition = new Vector3(roomPosition.x + roomSize.x / 2,
					roomPosition.y + roomSize.y / 2, GameSettings.RoomGuiZ);
				stackedHolder.GetAnchoredUiObject().Init(Main.Instance.transform, worldPosition, roomSize);
				// The flags tell whether a free position lies directly right of the room (its x
				// plus width) or directly left (its x minus its size), compared after truncating
				// to ints. A room at x 12.0 with width 6 matches a free spot at x 18.4.
				stackedHolder.GetComponent().InitAsStackable(
					availableRooms.Any(item =>
						(int)item.x == (int)(roomPosition.x + room.GetWidthInMeters()) && (int)item.y == (int)roomPosition.y),
					availableRooms.Any(item =>
						(int)item.x == (int)(roomPosition.x - roomSize.x) && (int)item.y == (int)roomPosition.y));
				_selectors.Add(stackedHolder.GetComponent().gameObject);
			}
		}

		private void OnCancelPurchase() {
			Game.Instance.Location.SetState(MainStateDefault.Instance);
		}

		public override void OnExit() {
			// Removes the cancel button added in OnEnter and destroys every placeholder.
			Game.Instance.GetMainScreen().DisableButton(ButtonType.CancelRoomPurchase);
			foreach (GameObject selector in _selectors)
				UnityEngine.Object.Destroy(selector);
			_selectors.Clear();
		}

		public override bool SwitchToMainStateDefaultOnApplicationPause => true;

		protected override bool HasMainButtons() {
			return false;
		}

		protected override bool SwitchToEditorAllowed() {
			return false;
		}

		public override bool TryForceExitOnShowWindow() {
			Game.Instance.Location.SetState(MainStateDefault.Instance);
			return true;
		}
	}
}
