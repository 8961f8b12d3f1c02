/*
 * Lets the player put an extracted room back. On entry it creates a clickable placeholder for
 * every free slot and for every room the new one can stack onto, and on exit it destroys them all.
 * A click inside a placeholder inserts the room there, and because free-slot placeholders come
 * first in the list they win where boxes overlap. While active, the state hides the
 * extracted-rooms strip and enables the cancel button.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Audio;
using Sh.Rooms;
using Sh.UI;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.LocationObjectsElements;
using Sh.UnityUI.Screens;
using UnityEngine;

namespace Sh.LocationState
{
    internal class EditorStatePlaceRoom : EditorStateBase
    {
        private RoomBase _room;
        private readonly IList<GameObject> _selectors = new List<GameObject>();
        // Where the room goes for a tap on a stack placeholder: beside the room it stacks onto.
        private readonly Dictionary<GameObject, Vector3> _stackPositions = new Dictionary<GameObject, Vector3>();
        /// <summary>
        /// Height of the click box for every placeholder; the width comes from the room being
        /// placed.
        /// </summary>
        const float RoomHeightInMeters = 4f;
        public EditorStatePlaceRoom(RoomBase room)
        {
            _room = room;
        }

        public override void OnEnter()
        {
            var positions = Game.Instance.Location.Rooms.GetPositionsForNewRoom(_room.Room, true);
            foreach (var position in positions)
            {
                var realPosition = _room.GetSizeInMeters();
                // Adding half the size centres the placeholder on the slot: a 6 by 4 room at slot
                // (10, 0) is centred at (13, 2).
                var realCalculatedPosition = new Vector3(
                    position.x + realPosition.x / 2,
                    position.y + realPosition.y / 2,
                    -0.01f
                    );
                
                var selector = Main.Instance.GuiFactory.CreateAnchoredUiObject<RoomPlaceHolderGraphicsHolder>();

                selector.GetComponent().InitAsBuild();
                selector.GetAnchoredUiObject().Init(Main.Instance.transform, UIUtils.LocationEditorUICanvas, realCalculatedPosition, realPosition);
                _selectors.Add(selector.GetComponent().gameObject);
            }

            var stackedRooms = Game.Instance.Location.Rooms.GetRoomsStackAfterPurchase(_room.Room, true);

            foreach (var room in stackedRooms)
            {
                var stackedSelector = Main.Instance.GuiFactory.CreateAnchoredUiObject<RoomPlaceHolderGraphicsHolder>();

                // Moved to last sibling so stack placeholders draw above the slot placeholders
                // made before them.
                stackedSelector.GetComponent().RectTransform.SetAsLastSibling();

                stackedSelector.FitInRoom(UIUtils.LocationEditorUICanvas,room);

                var position = room.transform.position;
                var realPosition = room.GetSizeInMeters();
                var realCalculatedPosition = new Vector3(
                    position.x + realPosition.x / 2,
                    position.y + realPosition.y / 2,
                    -0.01f
                );
                stackedSelector.GetAnchoredUiObject()
                    .Init(Main.Instance.transform, UIUtils.LocationEditorUICanvas, realCalculatedPosition, realPosition);

                // solid means a free slot starts at the stacked room's right edge at its height;
                // shift means one starts a new room's width to its left. Values are truncated to
                // int before comparing. For example, with a stacked room at x 12 and width 6 and a
                // new room of width 6, solid looks for a slot at x 18 and shift for one at x 6.
                var solid = positions.Any(item =>
                    (int) item.x == (int) (position.x + room.GetWidthInMeters()) &&
                    (int) item.y == (int) position.y);
                var shift = positions.Any(item =>
                    (int) item.x == (int) (position.x - _room.GetWidthInMeters()) &&
                    (int) item.y == (int) position.y);

                stackedSelector.GetComponent().InitAsStackable(solid, shift);
                _selectors.Add(stackedSelector.GetComponent().gameObject);
                // On the right when free, else on the left, as a purchase places it.
                _stackPositions[stackedSelector.GetComponent().gameObject] = solid
                    ? new Vector3(position.x + room.GetWidthInMeters(), position.y, 0)
                    : new Vector3(position.x - _room.GetWidthInMeters(), position.y, 0);
            }

            var locationEditorScreen = Game.Instance.Location.Editor.Screen;
            locationEditorScreen.SetExtractedRoomsVisible(false);

            // Cancel drops back to default, and OnExit then destroys the placeholders and disables
            // this button.
            locationEditorScreen.EnableButton(LocationEditorButtonType.CancelPlaceRoom,
                () => { Game.Instance.Location.SetState(new EditorStateDefault()); });
        }

        public override void OnExit()
        {
            foreach (var selector in _selectors)
            {
                Object.Destroy(selector);
            }

            _selectors.Clear();
            _stackPositions.Clear();

            var locationEditorScreen = Game.Instance.Location.Editor.Screen;
            locationEditorScreen.SetExtractedRoomsVisible(true);

            locationEditorScreen.DisableButton(LocationEditorButtonType.CancelPlaceRoom);
        }

        /// <summary>
        /// A placeholder under the click wins over selecting an existing room. After a placement, the next extracted room
        /// with the same proto is placed if one remains; otherwise, and on a miss, the editor
        /// returns to default.
        /// </summary>
        public override void OnLocationClick(Vector2 screenPosition)
        {
            if (FindSelectorForPosition(Game.Instance.ScreenToRoomCoordinate(screenPosition)) == null &&
                TryToSelectRoom(screenPosition))
            {
                return;
            }

            // TryToPlaceRoom runs first, so the extracted-room check sees the list after this
            // insertion.
            if (TryToPlaceRoom(screenPosition) &&
                Game.Instance.Location.Editor.HasExtractedRoomWithProto(_room.Room, _room.IsUnderConstruction()))
            {
                Game.Instance.Location.Editor.StartPlacingRoom(_room.Room, _room.IsUnderConstruction());
            }
            else
            {
                Game.Instance.Location.SetState(new EditorStateDefault());
            }
        }

        /// <summary>
        /// Returns the first placeholder whose box holds the point. The box has its corner from
        /// GetSelectorPosition, the width of the room being placed and a height of
        /// RoomHeightInMeters, and its edges count as inside. A placeholder at (10, 0) for a 6 m
        /// wide room covers x 10 to 16 and y 0 to 4.
        /// </summary>
        private GameObject FindSelectorForPosition(Vector3 position)
        {
            foreach (var selector in _selectors)
            {
                var selectorPosition = GetSelectorPosition(selector);
                if (selectorPosition.x > position.x ||
                    selectorPosition.y > position.y ||
                    selectorPosition.x + _room.GetWidthInMeters() < position.x ||
                    selectorPosition.y + RoomHeightInMeters < position.y)
                {
                    continue;
                }

                return selector;
            }

            return null;
        }

        /// <summary>
        /// Subtracts half the placed room's size, the reverse of the centring in OnEnter, to get
        /// the slot corner.
        /// </summary>
        private Vector3 GetSelectorPosition(GameObject selector)
        {
            return selector.transform.position - (Vector3) _room.GetSizeInMeters()/2;
        }

        private bool TryToPlaceRoom(Vector2 screenPosition)
        {
            var selector = FindSelectorForPosition(Game.Instance.ScreenToRoomCoordinate(screenPosition));

            if (selector == null)
            {
                return false;
            }

            // z is zeroed because placeholders sit at -0.01. Stack placeholders use their stored
            // spot beside the stacked room instead.
            var position = GetSelectorPosition(selector);
            position.z = 0;
            if (_stackPositions.ContainsKey(selector))
            {
                position = _stackPositions[selector];
            }
            Game.Instance.Location.Editor.InsertRoom(_room, position, true, true, true);
            Main.Instance.Audio.PlaySound(SoundIds.Click, 1f);
            return true;
        }

        /// <summary>
        /// Leaves placement when the room being placed finishes construction; completions of other
        /// rooms are ignored.
        /// </summary>
        public override void OnConstructionComplete(RoomBase room, ServerInteraction.RoomEntry.Types.BuildType buildType, bool stacked)
        {
            if (room == _room)
            {
                Game.Instance.Location.SetState(new EditorStateDefault());
            }
        }
    }
}
