/*
 * Editor state for a location while one room is selected. On entry it plays a click, highlights
 * the room and enables the remove button, plus the unstack button when the room was not originally
 * under construction and has an unstack prototype. On exit it deselects the room and disables the
 * same buttons. Removing, unstacking, a click that selects no room, or construction finishing on
 * this room all switch the location back to EditorStateDefault.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.LocationState
{
    #region


    using ServerInteraction;

    using Sh.Audio;
    using Sh.ServerInteraction;
    using Sh.UnityUI.Screens;

    #endregion

    public class EditorStateSelectedRoom : EditorStateBase
    {
        private Rooms.RoomBase _selectedRoom;

        public EditorStateSelectedRoom(Rooms.RoomBase selectedRoom)
        {
            this._selectedRoom = selectedRoom;
        }

        public override void OnEnter()
        {
            Main.Instance.Audio.PlaySound(SoundIds.Click, 1.0f);
            this._selectedRoom.GetComponent<Rooms.RoomState>().Select();
            
            Game.Instance.Location.Editor.Screen.EnableButton(LocationEditorButtonType.RemoveRoom, this.RemoveRoom);

            if (!this._selectedRoom.GetState().OriginalIsUnderConstruction)
            {
                if (DataHelper.HasRoomProtoForUnstack(_selectedRoom.Room))
                {
                    Game.Instance.Location.Editor.Screen.EnableButton(LocationEditorButtonType.UnstackRoom, this.UnstackRoom);
                }
            }
        }

        public override void OnExit()
        {
            Game.Instance.Location.Editor.Screen.DisableButton(LocationEditorButtonType.RemoveRoom);

            if (this._selectedRoom != null)
            {
                this._selectedRoom.GetComponent<Rooms.RoomState>().Deselect();
            }

            // This repeats the OnEnter test, so UnstackRoom is disabled only when it was enabled;
            // a null room skips the test and disables it anyway.
            if (this._selectedRoom == null || (!this._selectedRoom.GetState().OriginalIsUnderConstruction && DataHelper.HasRoomProtoForUnstack(_selectedRoom.Room)))
            {
                Game.Instance.Location.Editor.Screen.DisableButton(LocationEditorButtonType.UnstackRoom);
            }
        }

        public override void OnLocationClick(Vector2 screenPosition)
        {
            // A click that selects no room drops the selection by going back to the default state.
            if (!this.TryToSelectRoom(screenPosition))
            {
                Game.Instance.Location.SetState(new EditorStateDefault());
            }
        }

        public void RemoveRoom()
        {
            // With no room stored there is nothing to extract, but the state is still left.
            if (this._selectedRoom == null)
            {
                Game.Instance.Location.SetState(new EditorStateDefault());
                return;
            }
            Game.Instance.Location.Editor.ExtractRoom(this._selectedRoom, false, true);
            Game.Instance.Location.SetState(new EditorStateDefault());
        }

        private void UnstackRoom()
        {
            if (this._selectedRoom == null)
            {
                Game.Instance.Location.SetState(new EditorStateDefault());
                return;
            }
            Game.Instance.Location.Editor.UnstackRoom(this._selectedRoom);
            Game.Instance.Location.SetState(new EditorStateDefault());
        }

        public override void OnConstructionComplete(Rooms.RoomBase room, RoomEntry.Types.BuildType buildType, bool stacked)
        {
            // Construction finishing on any other room keeps this selection.
            if (room == this._selectedRoom)
            {
                Game.Instance.Location.SetState(new EditorStateDefault());
            }
        }
    }
}
