/*
 * Scrolls a text label leftward in fixed steps, starting just right of its container. Once the
 * text's right edge passes the container's x position, it deactivates the object. Init places the
 * text and starts the movement; the step size is computed on the first Update after that, and each
 * later step waits _tickInterval seconds. Disabling pauses the scroll, and enabling restarts the
 * tick clock.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Sh.UnityUI.Screens.MainScreenComponents
{
    public class RunningLine : MonoBehaviour
    {
        [SerializeField] private Text _text;
        /// <summary>
        /// Whole seconds between steps, compared with Time.time; 0 gives one step per frame.
        /// </summary>
        [SerializeField] private int _tickInterval;
        [SerializeField] private RectTransform _container;

        private bool _moving;
        private float _lastTickTime;
        private float _tickMove;
        private int _ticksCount;
        private bool _paused;

        public void Init(string text)
        {
            _moving = true;
            _paused = false;
            Rect containerRect = RectTransformToScreenSpace(_container);
            // Starts the text one scaled container width to the right of the container's position.
            _text.transform.position = _container.position + new Vector3(containerRect.size.x, 0f, 0f);
            _text.text = text;
            _lastTickTime = Time.time;
        }

        private void Update()
        {
            if (!_moving || _paused)
                return;
            // The step size is computed once, on the first Update after Init; with empty text it
            // stays zero, so Update keeps returning here and nothing moves.
            if (Math.Abs(_tickMove) < 0.0001f)
            {
                InitTickMove();
                return;
            }

            float currTime = Time.time;
            // At most one step per frame, however long the frame took.
            if (_lastTickTime + _tickInterval <= currTime)
            {
                _text.transform.position -= new Vector3(_tickMove, 0);
                _lastTickTime = currTime;
                Rect containerRect = RectTransformToScreenSpace(_container);
                Vector3 textPosition = _text.transform.position;
                // Stops once the text's right edge, its scaled preferred width past its position,
                // lies left of the container's x position.
                if (textPosition.x + _text.preferredWidth * _text.transform.lossyScale.x < _container.transform.position.x)
                {
                    _moving = false;
                    gameObject.SetActive(false);
                }
            }
        }

        private static Rect RectTransformToScreenSpace(RectTransform transform)
        {
            Vector2 size = Vector2.Scale(transform.rect.size, transform.lossyScale);
            float x = transform.position.x - transform.anchoredPosition.x;
            float y = Screen.height - transform.position.y - transform.anchoredPosition.y;
            return new Rect(x, y, size.x, size.y);
        }

        private void InitTickMove()
        {
            int count = _text.text.Length;
            if (count == 0)
                return;
            count = Math.Max(100, count);
            // The 100-character floor caps the step at a thousandth of the screen width; on a
            // 1080-pixel screen, 40 characters give 1.08 per step and 300 give 0.36.
            _tickMove = 0.1f * Screen.width / count;
        }

        private void OnEnable()
        {
            _paused = false;
            // Restarting the tick clock makes the first step after re-enabling wait a full
            // interval.
            _lastTickTime = Time.time;
        }

        private void OnDisable()
        {
            _paused = true;
        }
    }
}
