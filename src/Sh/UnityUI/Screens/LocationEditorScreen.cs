/*
 * The location editor's on-screen controls. The fixed buttons are bound once in Awake to whatever
 * EditorStateBase the location is in at click time. The three per-room buttons start hidden:
 * EnableButton shows one with a fresh handler, and DisableButton hides it again.
 * UpdateExtractedRooms keeps a copy of the rooms taken out and rebuilds their list, one tappable
 * entry per room proto and construction status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.LocationState;
using Sh.Rooms;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Screens
{
    /// <summary>
    /// These are the buttons that editor code switches on and off; GetButton maps each value to its
    /// field.
    /// </summary>
    public enum LocationEditorButtonType
    {
        CancelPlaceRoom,
        RemoveRoom,
        UnstackRoom
    }

    /// <summary>
    /// The location editor's screen: close, apply, restore, take out every room and the remove
    /// mode go to the current editor state; the rooms taken out are listed to be placed again.
    /// </summary>
    public class LocationEditorScreen : BaseScreen
    {
        [SerializeField] private Button _closeButton;
        [SerializeField] private Button _applyButton;
        [SerializeField] private Button _restoreButton;
        [SerializeField] private Button _removeAllButton;
        [SerializeField] private Button _removeModeOnButton;
        [SerializeField] private Button _removeModeOffButton;
        [SerializeField] private Button _cancelPlaceRoomButton;
        [SerializeField] private Button _removeRoomButton;
        [SerializeField] private Button _unstackRoomButton;
        [SerializeField] private RectTransform _extractedRoomsContainer;

        /// <summary>
        /// Holds a copy of the last list passed to UpdateExtractedRooms.
        /// </summary>
        private readonly List<RoomBase> _extractedRooms = new List<RoomBase>();

        public IList<RoomBase> ExtractedRooms
        {
            get { return _extractedRooms; }
        }

        protected void Awake()
        {
            Bind(_closeButton, state => state.OnButtonCloseClicked());
            Bind(_applyButton, state => state.OnButtonApplyClicked());
            Bind(_restoreButton, state => state.OnButtonRestoreRoomsClicked());
            Bind(_removeAllButton, state => state.OnButtonRemoveAllRoomsClicked());
            Bind(_removeModeOnButton, state => state.OnButtonTurnOnRemoveModeClicked());
            Bind(_removeModeOffButton, state => state.OnButtonTurnOffRemoveModeClicked());
            // Every per-room button starts hidden with no listeners, and remove mode starts off,
            // so only its turn-on button shows.
            foreach (LocationEditorButtonType type in Enum.GetValues(typeof(LocationEditorButtonType)))
            {
                DisableButton(type);
            }
            SetRemoveModeEnabled(false);
        }

        public void EnableButton(LocationEditorButtonType type, Action onClick)
        {
            Button button = GetButton(type);
            // Old listeners are removed first, so enabling a button again replaces its handler
            // instead of adding a second one.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() => onClick());
            button.gameObject.SetActive(true);
        }

        public void DisableButton(LocationEditorButtonType type)
        {
            Button button = GetButton(type);
            button.onClick.RemoveAllListeners();
            button.gameObject.SetActive(false);
        }

        public void SetRemoveModeEnabled(bool enabled)
        {
            // Exactly one of the two remove mode buttons is visible: the one that switches to the
            // other mode.
            _removeModeOnButton.gameObject.SetActive(!enabled);
            _removeModeOffButton.gameObject.SetActive(enabled);
        }

        public void SetExtractedRoomsVisible(bool visible)
        {
            _extractedRoomsContainer.gameObject.SetActive(visible);
        }

        /// <summary>
        /// One entry a kind of room taken out (proto and whether it was being built); a tap starts
        /// placing one of them.
        /// </summary>
        public void UpdateExtractedRooms(List<RoomBase> rooms)
        {
            _extractedRooms.Clear();
            _extractedRooms.AddRange(rooms);

            // Children are destroyed from last to first. Unity's Destroy takes effect at the end
            // of the frame, so the old entries are still children until then.
            for (int i = _extractedRoomsContainer.childCount - 1; i >= 0; i--)
            {
                Destroy(_extractedRoomsContainer.GetChild(i).gameObject);
            }

            // The anonymous key compares the proto and the construction flag together. Example:
            // three finished rooms of one proto plus one of them under construction give two
            // entries, "x3" and "x1".
            foreach (var group in rooms.GroupBy(room => new { room.Room, UnderConstruction = room.IsUnderConstruction() }))
            {
                var entry = new GameObject(GraphicUtils.GetRoomGraphicsName(group.Key.Room), typeof(RectTransform));
                entry.transform.SetParent(_extractedRoomsContainer, false);
                entry.AddComponent<Text>().text = Localization.Get(group.Key.Room.Name) + " x" + group.Count();
                // The key's parts are copied into locals, so the click handler captures only the
                // proto and the flag.
                Settings.Room proto = group.Key.Room;
                bool underConstruction = group.Key.UnderConstruction;
                entry.AddComponent<Button>().onClick.AddListener(() =>
                    Game.Instance.Location.Editor.StartPlacingRoom(proto, underConstruction));
            }
        }

        private void Bind(Button button, Action<EditorStateBase> action)
        {
            button.onClick.AddListener(() =>
            {
                // The state is read when the button is clicked; a click while the location is not
                // in an editor state does nothing.
                if (Game.Instance.Location.GetState() is EditorStateBase state)
                    action(state);
            });
        }

        private Button GetButton(LocationEditorButtonType type)
        {
            switch (type)
            {
                case LocationEditorButtonType.CancelPlaceRoom:
                    return _cancelPlaceRoomButton;
                case LocationEditorButtonType.RemoveRoom:
                    return _removeRoomButton;
                // Every value other than the first two, UnstackRoom included, maps to the unstack
                // button.
                default:
                    return _unstackRoomButton;
            }
        }
    }
}
