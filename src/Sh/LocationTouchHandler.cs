/*
 * Turns Unity pointer events on the location into clicks, drags, camera pans and pinch zooms,
 * tracking at most two touches in two DragInfo slots. A press claims the first free slot only when
 * dragging is allowed. Drag and release events are then ignored unless their pointer id matches a
 * claimed slot. Each drag event goes to the current location state as a start or continue call,
 * and also pans the camera when one touch is active or zooms it when two are, subject to the
 * tutorial rules set through SetAllowedInputObjects. On release the state receives EndDrag and
 * OnEndPress, the slot is freed, and the camera navigator is told the move is done.
 */
using Sh.Settings;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

using Logger = Sh.Utils.Log.Logger;

namespace Sh
{
    /// <summary>
    /// One touch slot: the pointer id, the screen position at the press and at the last drag
    /// update, whether the slot is in use, and whether a drag has begun.
    /// </summary>
    class DragInfo
    {
        public int touchId { get; private set; }
        public Vector2 lastScreenPosition { get; private set; }
        public Vector2 startScreenPosition { get; private set; }

        public bool isActive { get; private set; }
        public bool dragStarted { get; private set; }

        public bool IsCurrentTouch(PointerEventData data)
        {
            // isActive is checked as well as the id because a freed or new slot keeps id 0, which
            // a pointer id 0 would otherwise match.
            return isActive && touchId == data.pointerId;
        }

        public void EndDragIfCurrent(PointerEventData data)
        {
            if (data.pointerId != touchId)
            {
                return;
            }
            // Clears everything except startScreenPosition, which is overwritten on the next
            // start.
            isActive = false;
            touchId = 0;
            lastScreenPosition = Vector2.zero;
            dragStarted = false;
        }

        public void StartWithCurrentTouch(PointerEventData data)
        {
            isActive = true;
            touchId = data.pointerId;
            startScreenPosition = data.position;
            // lastScreenPosition starts at the press point, so the first camera delta is measured
            // from where the finger went down.
            UpdateWithCurrentTouch(data);
        }

        private void UpdateWithCurrentTouch(PointerEventData data)
        {
            lastScreenPosition = data.position;
        }

        public void UpdateIfCurrent(PointerEventData data)
        {
            if (touchId == data.pointerId)
            {
                // LocationTouchHandler calls this at the end of each OnDrag, so the first drag
                // event of a touch still sees dragStarted false and calls StartDrag; later events
                // call ContinueDrag.
                dragStarted = true;
                UpdateWithCurrentTouch(data);
            }
        }
    }

    public class LocationTouchHandler : MonoBehaviour
    {
        /// <summary>
        /// Pan points are projected at the room-plane depth plus 5, so they lie on a plane 5 units
        /// farther from the camera than the one ConcreteTouchToRoomCoordinate uses.
        /// </summary>
        private const float LocationMoveCameraZAdjust = 5;

        [SerializeField]
        private Camera _gameCamera;

        /// <summary>
        /// null means no restriction, an empty list blocks every object, and a non-empty list names
        /// the GameObjects that accept input.
        /// </summary>
        private List<string> _allowedInputObjects;
        /// <summary>
        /// EnableLocationInput and DisableLocationInput both reset this to false through the
        /// default argument.
        /// </summary>
        private bool _allowDrag;
        
        private DragInfo _firstDrag = new DragInfo();
        private DragInfo _secondDrag = new DragInfo();

        /// <summary>
        /// Once set, releases are logged and ignored, so claimed slots are not freed and the state
        /// receives no EndDrag.
        /// </summary>
        private bool _willBeDestroyed;

        /// <summary>
        /// Replaces both slots and drops any active touches without telling the location state.
        /// </summary>
        public void Clear()
        {
            _firstDrag = new DragInfo();
            _secondDrag = new DragInfo();
        }

        public void EnableLocationInput()
        {
            SetAllowedInputObjects(null);
        }

        public void DisableLocationInput()
        {
            SetAllowedInputObjects(new List<string>());
        }

        public void SetAllowedInputObjects(List<string> allowedInputObjects, bool allowDrag = false)
        {
            _allowDrag = allowDrag;
            _allowedInputObjects = allowedInputObjects;
        }

        public void OnPointerClick(BaseEventData eventData)
        {
            if (Game.Instance == null)
            {
                return;
            }
            
            PointerEventData pointerData = eventData as PointerEventData;
            // A click that ends a drag is not passed on as a location click.
            if (pointerData.dragging)
            {
                return;
            }
            
            ILocationState state = Game.Instance.Location.GetState();
            if (state != null && LocationClickAllowed())
            {
                state.OnLocationClick(pointerData.position);
            }
        }

        public void OnPointerDown(BaseEventData eventData)
        {
            PointerEventData pointerData = eventData as PointerEventData;
            OnStartPress(pointerData);
        }

        public void OnPointerUp(BaseEventData eventData)
        {
            PointerEventData pointerData = eventData as PointerEventData;
            OnEndPress(pointerData);
        }

        private bool CameraMovementAllowed()
        {
            // Outside a tutorial this is true. Inside one it is true only when no object
            // restriction is set and drag was explicitly allowed.
            return !Main.Instance.Session.Tutorial.IsUnderAnyTutorial() || (_allowedInputObjects == null && _allowDrag);
        }

        private bool LocationClickAllowed()
        {
            // Inside a tutorial, clicks pass only when drag is not allowed and the list is null or
            // non-empty, so DisableLocationInput's empty list blocks them.
            return !Main.Instance.Session.Tutorial.IsUnderAnyTutorial() ||
                   (_allowDrag == false && (_allowedInputObjects == null || _allowedInputObjects.Count > 0));
        }
        
        private bool DragAllowed()
        {
            ILocationState state = Game.Instance.Location.GetState();
            // With no state, only the tutorial rule decides; otherwise the state must also allow
            // dragging.
            return (!Main.Instance.Session.Tutorial.IsUnderAnyTutorial() || _allowDrag) &&
                   (state == null || state.DragAllowed);
        }

        public void OnDrag(BaseEventData eventData)
        {
            PointerEventData pointerData = eventData as PointerEventData;

            if (!IsActiveTouch(pointerData))
            {
                return;
            }
            
            DragInfo currentTouch = GetCurrentTouch(pointerData);
            ILocationState state = Game.Instance.Location.GetState();
            
            // With both slots active this event zooms the camera, measured against the other
            // slot's last position; single-touch panning is skipped.
            if (_firstDrag.isActive && _secondDrag.isActive)
            {
                if (state != null)
                {
                    ProcessTwoTouchesCamera(pointerData);
                    if (DragAllowed())
                    {
                        state.ContinueDrag(CurrentTouchToRoomCoordinate(pointerData), pointerData.position, currentTouch.touchId);
                    }
                }
            }
            else
            {
                if (!currentTouch.dragStarted)
                {
                    if (state != null && DragAllowed())
                    {
                        // The state receives the press position rather than the current one, so it
                        // knows where the drag began.
                        state.StartDrag(CurrentTouchToRoomCoordinate(pointerData), currentTouch.startScreenPosition, currentTouch.touchId);
                    }
                }
                else
                {
                    // continue drag
                    if (state != null)
                    {
                        if (DragAllowed())
                        {
                            state.ContinueDrag(CurrentTouchToRoomCoordinate(pointerData), pointerData.position, currentTouch.touchId);
                        }
                        // Panning runs only once a drag has started, and before the slot's
                        // lastScreenPosition is updated below, so the delta spans the previous
                        // event to this one.
                        ProcessSingleTouchCamera(pointerData);
                    }
                }
            }
            
            // update state
            _firstDrag.UpdateIfCurrent(pointerData);
            // Both are called, but only the slot whose id matches this pointer changes.
            _secondDrag.UpdateIfCurrent(pointerData);
        }

        public bool IsInputAllowed(GameObject objectToCheck)
        {
            // A null object or a null list lets any input through.
            if (objectToCheck == null || _allowedInputObjects == null)
            {
                return true;
            }

            return _allowedInputObjects.Contains(objectToCheck.name);
        }

        private void OnDoubleClick(PointerEventData pointerData)
        {
            ILocationState state = Game.Instance.Location.GetState();

            if (state != null && !DragAllowed())
            {
                state.OnLocationDoubleClick(pointerData.position);
            }
        }

        private void OnStartPress(PointerEventData pointerData)
        {
            if (Game.Instance == null)
            {
                // Without a Game instance the press is only logged with its position, camera rect,
                // raycast hit and scene debug string, and no slot is claimed.
                string posString = $"position = {pointerData.pressPosition}";
                string rectString = $"rect = {(pointerData.pressEventCamera != null ? pointerData.pressEventCamera.pixelRect.ToString() : string.Empty)}";
                string hitString = $"raycast = {(pointerData.pointerPressRaycast.gameObject != null ? pointerData.pointerPressRaycast.gameObject.name : string.Empty)}";

                string stack = Main.Instance != null && Main.Instance.SceneController != null ? 
                    Main.Instance.SceneController.GetDebugString() : string.Empty;

                Logger.Error("LocationTouchHandler FakeGame access Location supressed\n" + posString + "\n" + rectString + "\n" + hitString + "\n" + stack);
                return;
            }
            
            // add drags
            
            if (DragAllowed())
            {
                // When dragging is not allowed, or both slots are taken, no slot is claimed, so
                // the check below returns and this pointer's drag and release events are ignored.
                if (!_firstDrag.isActive)
                {
                    _firstDrag.StartWithCurrentTouch(pointerData);
                }
                else if (!_secondDrag.isActive)
                {
                    _secondDrag.StartWithCurrentTouch(pointerData);
                }
            }
            
            if (!IsActiveTouch(pointerData))
            {
                return;
            }
            
            DragInfo currentTouch = GetCurrentTouch(pointerData);
            
            ILocationState state = Game.Instance.Location.GetState();
            if (state != null)
            {
                state.OnStartPress(pointerData.position, currentTouch.touchId);
            }
        }

        private void OnEndPress(PointerEventData pointerData)
        {
            if (Game.Instance == null)
            {
                return;
            }
            
            if (_willBeDestroyed)
            {
                if (Game.Instance != null)
                {
                    ILocationState state = Game.Instance.Location.GetState();
                    Logger.Log("LocationTouchHandler.OnEndPress state = " + state.GetType());
                }
                Logger.Warning("LocationTouchHandler.OnEndPress _willBeDestroyed");
                return;
            }
            
            if (!IsActiveTouch(pointerData))
            {
                return;
            }

            DragInfo currentTouch = GetCurrentTouch(pointerData);
            
            ILocationState state2 = Game.Instance.Location.GetState();
            if (state2 != null)
            {
                // The state receives EndDrag while the slot is still active; only then are the
                // slots released for this pointer.
                state2.EndDrag(CurrentTouchToRoomCoordinate(pointerData), pointerData.position, currentTouch.touchId);
                _firstDrag.EndDragIfCurrent(pointerData);
                _secondDrag.EndDragIfCurrent(pointerData);
                
                Game.Instance.Location.GetState().OnEndPress(pointerData.position, currentTouch.touchId);
            }
            
            // Runs for every released tracked touch, even when there is no state.
            Game.Instance.CameraNavigator.ProcessMoveDone();
        }

        private Vector3 CurrentTouchToRoomCoordinate(PointerEventData pointerData)
        {
            return ConcreteTouchToRoomCoordinate(pointerData.position);
        }

        private Vector3 ConcreteTouchToRoomCoordinate(Vector2 screenPos)
        {
            // ScreenToWorldPoint takes its z as distance from the camera. Example: with the camera
            // at z -10 the depth is 10, which lands on world z 0 for a camera facing +z.
            return _gameCamera.ScreenToWorldPoint(
                new Vector3(screenPos.x, screenPos.y, -_gameCamera.transform.position.z));
        }

        private void ProcessSingleTouchCamera(PointerEventData pointerData)
        {
            if (!CameraMovementAllowed())
            {
                return;
            }

            DragInfo currentTouch = GetCurrentTouch(pointerData);

            Vector3 dragStart = ConcreteTouchToRoomCoordinate(currentTouch.lastScreenPosition);
            Vector3 dragEnd = ConcreteTouchToRoomCoordinate(pointerData.position);
            // If the two points are equal the finger did not move, so the navigator is not called.
            if (dragStart != dragEnd)
            {
                if (Game.Instance.Location.GetState().DefaultCameraMoveEnabled)
                {
                    // Example: with the camera at z -10 these points are taken at depth 15 instead
                    // of 10.
                    Vector3 startTouchPos = _gameCamera.ScreenToWorldPoint(new Vector3(
                        currentTouch.lastScreenPosition.x,
                        currentTouch.lastScreenPosition.y,
                        -_gameCamera.transform.position.z + LocationMoveCameraZAdjust));

                    Vector3 endTouchPos = _gameCamera.ScreenToWorldPoint(new Vector3(
                        pointerData.position.x,
                        pointerData.position.y,
                        -_gameCamera.transform.position.z + LocationMoveCameraZAdjust));

                    Game.Instance.CameraNavigator.ProcessLocationMove(startTouchPos, endTouchPos);
                }
            }
        }

        private void ProcessTwoTouchesCamera(PointerEventData pointerData)
        {
            if (!CameraMovementAllowed())
            {
                return;
            }
            
            bool firstIsCurrent = _firstDrag.IsCurrentTouch(pointerData);
            // Whichever slot holds this pointer, dragFirst0 becomes its previous position and
            // dragSecond0 the other finger's last known position.
            Vector2 dragSecond0 = firstIsCurrent ? _secondDrag.lastScreenPosition : _firstDrag.lastScreenPosition;
            Vector2 dragFirst0 = firstIsCurrent ? _firstDrag.lastScreenPosition : _secondDrag.lastScreenPosition;
            Vector2 dragEnd = pointerData.position;
            
            // Only the moving finger's old and new positions are compared, so zoom is skipped when
            // it did not move.
            if (dragFirst0 != dragEnd)
            {
                if (Game.Instance.Location.GetState().DefaultCameraZoomEnabled)
                {
                    Game.Instance.CameraNavigator.ProcessLocationZoom(dragFirst0, dragEnd, dragSecond0);
                }
            }
        }

        private bool IsActiveTouch(PointerEventData pointerData)
        {
            return _firstDrag.IsCurrentTouch(pointerData) || _secondDrag.IsCurrentTouch(pointerData);
        }

        /// <summary>
        /// When neither slot matches, this logs and returns a throwaway empty DragInfo; the callers
        /// in this class check IsActiveTouch first.
        /// </summary>
        private DragInfo GetCurrentTouch(PointerEventData pointerData)
        {
            if (_firstDrag.IsCurrentTouch(pointerData))
            {
                return _firstDrag;
            }
            else if (_secondDrag.IsCurrentTouch(pointerData))
            {
                return _secondDrag;
            }
            else
            {
                Logger.Error("NO TOUCH!!!");
                return new DragInfo();
            }
        }

        public void OnBeforeDestruction()
        {
            _willBeDestroyed = true;
        }
    }
}
