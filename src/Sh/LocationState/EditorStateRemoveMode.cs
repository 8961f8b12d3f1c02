/*
 * Remove mode for the editor. While active, the editor screen shows remove mode, and each click
 * extracts the room under it unless input on that room is blocked. The state stays active after
 * each removal.
 */
using Sh.Rooms;
using Sh.UnityUI.Screens;
using UnityEngine;

namespace Sh.LocationState
{
    internal class EditorStateRemoveMode : EditorStateBase
    {
        public EditorStateRemoveMode()
        {
        }

        public override void OnEnter()
        {
            Game.Instance.Location.Editor.Screen.SetRemoveModeEnabled(true);
        }

        public override void OnExit()
        {
            Game.Instance.Location.Editor.Screen.SetRemoveModeEnabled(false);
        }

        public override void OnLocationClick(Vector2 screenPosition)
        {
            var room = Game.Instance.Location.Rooms.GetInScreenPosition(screenPosition);
            if (room != null)
            {
                if (!Game.Instance.TouchHandler.IsInputAllowed(room.gameObject))
                {
                    return;
                }

                Game.Instance.Location.Editor.ExtractRoom(room, false, true);
            }
        }
    }
}
