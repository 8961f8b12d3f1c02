/*
 * Base for the location editor's states. It answers the location's state queries with fixed editor
 * values, and maps editor screen buttons to Editor calls followed by a SetState switch. A location
 * click becomes room selection, while most other input hooks are empty virtuals for subclasses to
 * fill.
 */
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using Sh.Rooms;
using Sh.Settings;
using Sh.ServerInteraction;
using UnityEngine;

namespace Sh.LocationState
{
    public abstract class EditorStateBase : ILocationState
    {
        protected EditorStateBase()
        {
        }

        public bool SwitchToMainStateDefaultOnApplicationPause
        {
            get { return false; }
        }

        /// <summary>
        /// Gives way to a window by closing the editor, and reports success.
        /// </summary>
        public bool TryForceExitOnShowWindow()
        {
            DisableContextButtons();
            Game.Instance.Location.Editor.Close();
            return true;
        }

        public TutorialGameStateId TutorialStateId
        {
            get { return TutorialGameStateId.TUTORIAL_GAME_STATE_DEFAULT; }
        }

        public bool ContainsContextButtons()
        {
            return false;
        }

        public void DisableContextButtons()
        {
        }

        public void OnButtonCloseClicked()
        {
            Close();
        }

        private void Close()
        {
            DisableContextButtons();
            Game.Instance.Location.Editor.Close();
        }

        /// <summary>
        /// The remove-all, apply and restore handlers call the Editor first and then install a
        /// fresh EditorStateDefault.
        /// </summary>
        public void OnButtonRemoveAllRoomsClicked()
        {
            Game.Instance.Location.Editor.ExtractAllRooms();
            Game.Instance.Location.SetState(new EditorStateDefault());
        }

        public void OnButtonTurnOnRemoveModeClicked()
        {
            Game.Instance.Location.SetState(new EditorStateRemoveMode());
        }

        public void OnButtonTurnOffRemoveModeClicked()
        {
            Game.Instance.Location.SetState(new EditorStateDefault());
        }

        public void OnButtonApplyClicked()
        {
            Game.Instance.Location.Editor.TryToApply();
            Game.Instance.Location.SetState(new EditorStateDefault());
        }

        public void OnButtonRestoreRoomsClicked()
        {
            Game.Instance.Location.Editor.RestoreFakeRooms();
            Game.Instance.Location.SetState(new EditorStateDefault());
        }

        public virtual bool DefaultCameraZoomEnabled
        {
            get { return true; }
        }

        public virtual bool DefaultCameraMoveEnabled
        {
            get { return true; }
        }

        public bool RewardAnimationEnabled
        {
            get { return false; }
        }

        public bool DragAllowed
        {
            get { return true; }
        }

        /// <summary>
        /// Does nothing, since editor states keep no screen manager.
        /// </summary>
        public void Init(IMutableScreenManager screenManager)
        {
        }

        public virtual void OnEnter()
        {
        }

        public virtual void OnExit()
        {
        }

        public void OnLocationDestroy()
        {
        }

        public virtual void Update()
        {
        }

        public virtual void OnStartPress(Vector2 screenPosition, int touchId)
        {
        }

        public virtual void OnEndPress(Vector2 screenPosition, int touchId)
        {
        }

        /// <summary>
        /// Default click behaviour selects the room under the point; subclasses override it to
        /// place or remove rooms.
        /// </summary>
        public virtual void OnLocationClick(Vector2 screenPosition)
        {
            TryToSelectRoom(screenPosition);
        }

        public virtual void OnLocationDoubleClick(Vector2 screenPosition)
        {
        }

        public virtual void StartDrag(Vector3 position, Vector2 screenPosition, int touchId)
        {
        }

        public virtual void ContinueDrag(Vector3 position, Vector2 screenPosition, int touchId)
        {
        }

        public virtual void EndDrag(Vector3 worldPosition, Vector2 screenPosition, int touchId)
        {
        }

        public virtual void CancelDrag(Vector3 position, Vector2 screenPosition, int touchId)
        {
        }

        /// <summary>
        /// Returns true only when a room lies under the point and input on it is allowed, and then
        /// the state becomes EditorStateSelectedRoom for that room. A blocked room returns false
        /// without anything else being tried.
        /// </summary>
        protected bool TryToSelectRoom(Vector2 screenPosition)
        {
            var room = Game.Instance.Location.Rooms.GetInScreenPosition(screenPosition);

            if (room != null)
            {
                if (!Game.Instance.TouchHandler.IsInputAllowed(room.gameObject))
                {
                    return false;
                }

                Game.Instance.Location.SetState(new EditorStateSelectedRoom(room));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Construction and stacking notifications are ignored here; EditorStatePlaceRoom overrides
        /// OnConstructionComplete to leave when its room finishes.
        /// </summary>
        public virtual void OnConstructionComplete(RoomBase room, RoomEntry.Types.BuildType buildType, bool stacked)
        {
            
        }

        public virtual void OnStacked(System.Collections.Generic.List<RoomBase> stackedRooms, RoomBase finalRoom)
        {
            
        }
    }
}
