/*
 * Replaces the standalone input module's per-frame processing. Events for the selected object go
 * first, then touches. The mouse is handled only in frames with no touches at all and with a mouse
 * present. Touch handling lets at most one touch per frame that is released while pressing an
 * object produce a click. A separate list of graphic raycasters is kept free of duplicates through
 * add, remove and clear calls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Scripts.UI.Helpers
{
    public class StandaloneInputModuleImpl : StandaloneInputModule
    {
        [SerializeField]
        private GraphicRaycaster _mainRaycaster;

        private readonly List<GraphicRaycaster> _raycasters = new List<GraphicRaycaster>();

        public override void Process()
        {
            // Update, move and submit are tried in that order, and each later one is sent only if
            // no earlier one was used by the selected object.
            var usedEvent = SendUpdateEventToSelectedObject();

            if (eventSystem.sendNavigationEvents)
            {
                if (!usedEvent)
                    usedEvent |= SendMoveEventToSelectedObject();

                if (!usedEvent)
                    SendSubmitEventToSelectedObject();
            }

            // Any touch, even a skipped indirect one, makes this return true, so the mouse is not
            // processed that frame.
            if (ProcessTouchEvents(Input.touches))
                return;

            if (!input.mousePresent)
                return;

            ProcessMouseEvent();
        }

        private bool ProcessTouchEvents(Touch[] touches)
        {
            bool stopProcessing = false;
            for (int i = 0; i < touches.Length; ++i)
            {
                var touch = touches[i];

                if (touch.type == TouchType.Indirect)
                    continue;

                var pointerEvent = GetTouchPointerEventData(touch, out var pressed, out var released);

                bool currentOverGo = false;

                // Once a touch has been released over a pressed object, later touches released in
                // the same frame lose click eligibility, so a multi-finger release gives only one
                // click.
                if (stopProcessing)
                {
                    if (released)
                        pointerEvent.eligibleForClick = false;
                }
                else
                {
                    // This is read before ProcessTouchPress, so it reflects a press held over from
                    // earlier frames, not one started by this touch now.
                    currentOverGo = pointerEvent.pointerPress != null;
                }

                ProcessTouchPress(pointerEvent, pressed, released);

                if (currentOverGo)
                {
                    if (released)
                        stopProcessing = true;
                }

                if (!released)
                {
                    ProcessMove(pointerEvent);
                    ProcessDrag(pointerEvent);
                }
                else
                    RemovePointerData(pointerEvent);
            }

            return touches.Length > 0;
        }

        public void AddGuiRaycaster(GraphicRaycaster guiRaycaster)
        {
            // A raycaster that is already present is not added again; a warning naming it is
            // logged instead.
            if (!_raycasters.Contains(guiRaycaster))
            {
                _raycasters.Add(guiRaycaster);
            }
            else
            {
                Logger.Warning("Try to add guiRaycaster: " + guiRaycaster.name + " multiple time!");
            }
        }

        public void RemoveGuiRaycaster(GraphicRaycaster guiRaycaster)
        {
            _raycasters.Remove(guiRaycaster);
        }

        public void ClearGuiRaycasters()
        {
            _raycasters.Clear();
        }
    }
}
