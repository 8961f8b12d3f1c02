/*
 * A knob that is dragged or tweened between two x positions. IsOnLeft stores the chosen side.
 * Animated moves and some drag ends invoke OnAnimationEnd, which TourneySlider turns into its
 * Changed event. Input is ignored when the tutorial filter blocks this object.
 */
using System.Collections.Generic;
using Sh.UnityUI.Tutorial;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Sh.UnityUI.Dialogs.Tourney.Pages
{
    public class TourneyToggle : DragItemBase
    {
        [SerializeField] private float _leftPostition;
        [SerializeField] private float _rightPosition;
        
        public bool IsOnLeft { get; private set; }
        /// <summary>
        /// Public delegate field that subscribers add to. It is invoked when a tween finishes, and
        /// when a drag reaches an end and changes the side.
        /// </summary>
        public System.Action OnAnimationEnd;

        public void SetOnLeftSide(bool value)
        {
            IsOnLeft = value;
            Restore();
        }

        public void SetOnLeftSideImmediately(bool value)
        {
            IsOnLeft = value;
            // Moves the knob at once with no tween and does not invoke OnAnimationEnd.
            var offset = new Vector3(IsOnLeft ? _leftPostition : _rightPosition, RectTransform.anchoredPosition.y);
            RectTransform.anchoredPosition = offset; 
        }

        protected override DragItemBase GetDraggedObject()
        {
            return this;
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            if (!TutorialViewInputFilter.IsUiAllowed(gameObject))
                return;

            _pressedTime = Time.time;
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            if (!TutorialViewInputFilter.IsUiAllowed(gameObject))
                return;
            
            _pressedTime = -1;
        }

        private Vector2 _worldPositionStartTouch;

        /// <summary>
        /// Keeps the first press point of a drag so that OnEndDrag can measure how far the finger
        /// moved. Calls made while an item is already being dragged are ignored.
        /// </summary>
        protected override void CreateDraggedItem(Vector2 position)
        {
            if (_draggedItem != null)
                return;

            _draggedItem = GetDraggedObject();
            _dragBeginOffset = RectTransform.parent.InverseTransformPoint(position);
            if (_restriction == Restriction.Horizontal)
            {
                _dragBeginOffset.y = RectTransform.anchoredPosition.y;
            }
            _worldPositionStartTouch = position;
        }

        public override void OnEndDrag(PointerEventData eventData)
        {
            if (!TutorialViewInputFilter.IsUiAllowed(gameObject))
                return;

            Vector2 endTouchPosition = eventData.position;
            var start = RectTransform.parent.InverseTransformPoint(_worldPositionStartTouch);
            var end = RectTransform.parent.InverseTransformPoint(endTouchPosition);
            var sideWidth = Mathf.Abs(_rightPosition - _leftPostition);
            var touchDelta = Mathf.Abs(end.x - start.x);

            var endOffset = RectTransform.anchoredPosition;
            
            // If the knob was dragged all the way to the other end, the side switches and
            // listeners are told at once, with no tween. These two branches apply only when there
            // is a listener.
            if (endOffset.x <= _leftPostition && !IsOnLeft && OnAnimationEnd != null)
            {
                IsOnLeft = true;
                OnAnimationEnd();
            }
            else if (endOffset.x >= _rightPosition && IsOnLeft && OnAnimationEnd != null)
            {
                IsOnLeft = false;
                OnAnimationEnd();
            }
            else if (touchDelta > sideWidth * 0.5f)
            {
                var half = end.x - _leftPostition;
                IsOnLeft = half <= (sideWidth * 0.5f);
                Restore();
            }
            else
            {
                // A short drag tweens back to the current side.
                Restore();
            }
            
            // Clears the drag state so the next press starts fresh.
            _draggedItem = null;
            _original = null;
            _dragging = false;
            _pressedTime = -1;
        }

        protected override void DragDone(bool dragSuccess)
        {
            _dragging = false;
            _pressedTime = -1;
        }

        public override void CorrectPosition(Vector2 position)
        {
            Vector3 newPos = position;
            newPos = RectTransform.parent.InverseTransformPoint(newPos);
            if (_restriction == Restriction.Horizontal)
            {
                // лочим ось у
                newPos.y = RectTransform.anchoredPosition.y;
            }

            // Keeps the knob between the two end positions while dragging; the clamp expects the
            // left position to be no greater than the right.
            newPos.x = Mathf.Clamp(newPos.x, _leftPostition, _rightPosition);
            newPos.z = 0;
            RectTransform.anchoredPosition = newPos;
        }

        private void Restore()
        {
            // Tweens the x to the end for IsOnLeft over 0.5 s with ease-out and keeps the current
            // y. OnAnimationEnd is invoked when the tween finishes.
            var offset = new Vector3(IsOnLeft ? _leftPostition : _rightPosition, RectTransform.anchoredPosition.y);
            var tween = TweenPosition.Begin(gameObject, 0.5f, offset);
            tween.method = UITweener.Method.EaseOut;
            tween.onFinished = new List<EventDelegate>
            {
                new EventDelegate(() =>
                {
                    if (OnAnimationEnd != null)
                    {
                        OnAnimationEnd();
                    }
                })
            };
        }
    }
}
