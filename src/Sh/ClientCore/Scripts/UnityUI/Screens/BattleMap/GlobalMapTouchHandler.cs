/*
 * Turns pointer events into moves of the global map camera. The handler keeps a looked-at point
 * and a distance, and every change puts the camera at that point minus its forward direction times
 * the distance, without turning it. Touch positions are tracked per pointer id from OnPointerDown
 * to OnPointerUp. OnDrag pans while fewer than two pointers are tracked and pinches otherwise.
 * Awake starts at the middle distance and reads the look point from the camera's placement;
 * SetParameters restores a saved state.
 */
using System.Collections.Generic;
using Sh.BattleMap;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Sh.ClientCore.Scripts.UnityUI.Screens.BattleMap
{
    /// <summary>
    /// Moves the global map camera: one finger drags the looked-at point over the map, two fingers
    /// pinch the distance within its limits. The camera's state can be read as parameters and is
    /// restored from saved parameters.
    /// </summary>
    public class GlobalMapTouchHandler : MonoBehaviour
    {
        [SerializeField] private Camera _camera;
        [SerializeField] private float _minDistance = 10.0f;
        [SerializeField] private float _maxDistance = 40.0f;
        /// <summary>
        /// World units moved per screen pixel of drag at distance 1.
        /// </summary>
        [SerializeField] private float _dragSpeed = 0.002f;

        private readonly Dictionary<int, Vector2> _touches = new Dictionary<int, Vector2>();
        private Vector3 _lookPosition;
        private float _distance;

        public GlobalMapCameraParameters Parameters
        {
            get { return new GlobalMapCameraParameters(_distance, _lookPosition); }
        }

        protected void Awake()
        {
            if (_camera == null)
            {
                _camera = GetComponentInChildren<Camera>();
            }
            // With the defaults 10 and 40 the start distance is 25; Refresh must come after so the
            // look point is measured at this distance.
            _distance = (_minDistance + _maxDistance) * 0.5f;
            Refresh();
        }

        /// <summary>
        /// Takes the camera's present place as the handler's state.
        /// </summary>
        public void Refresh()
        {
            _lookPosition = _camera.transform.position + _camera.transform.forward * _distance;
        }

        /// <summary>
        /// Puts the camera where the saved parameters say.
        /// </summary>
        public void SetParameters(GlobalMapCameraParameters parameters)
        {
            _distance = Mathf.Clamp(parameters.Distance, _minDistance, _maxDistance);
            _lookPosition = parameters.CameraLookPos;
            ApplyCamera();
        }

        public void ClearTouches()
        {
            _touches.Clear();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            _touches[eventData.pointerId] = eventData.position;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            _touches.Remove(eventData.pointerId);
        }

        public void OnDrag(PointerEventData eventData)
        {
            Vector2 previous;
            if (!_touches.TryGetValue(eventData.pointerId, out previous))
            {
                // A pointer that was never tracked, or was dropped by ClearTouches, takes its
                // previous position from the event's delta.
                previous = eventData.position - eventData.delta;
            }

            if (_touches.Count >= 2)
            {
                Pinch(eventData.pointerId, previous, eventData.position);
            }
            else
            {
                Vector2 delta = eventData.position - previous;
                // The pan grows with distance: at speed 0.002 and distance 25, a 100-pixel drag
                // moves the look point 5 world units, against the finger's direction.
                _lookPosition -= (_camera.transform.right * delta.x + _camera.transform.up * delta.y) * (_dragSpeed * _distance);
            }

            // Stored after use so that the next drag event measures from here.
            _touches[eventData.pointerId] = eventData.position;
            ApplyCamera();
        }

        private void Pinch(int movedPointer, Vector2 from, Vector2 to)
        {
            foreach (KeyValuePair<int, Vector2> other in _touches)
            {
                if (other.Key == movedPointer)
                {
                    continue;
                }

                float before = Vector2.Distance(from, other.Value);
                float after = Vector2.Distance(to, other.Value);
                if (before > 0.0f && after > 0.0f)
                {
                    // Fingers moving from 100 to 200 pixels apart halve the distance, from 25 to
                    // 12.5; zero gaps are skipped so there is no division by zero.
                    _distance = Mathf.Clamp(_distance * before / after, _minDistance, _maxDistance);
                }
                // Only the first other tracked pointer is used.
                return;
            }
        }

        private void ApplyCamera()
        {
            _camera.transform.position = _lookPosition - _camera.transform.forward * _distance;
        }
    }
}
