/*
 * Makes a held press repeat. After pointer down it waits 0.5 s of unscaled time, then invokes
 * _onClick with a rising tick number. The interval between ticks eases from 0.1 s down to 0.04 s
 * over the next 1.2 s. A press shorter than the start delay fires nothing, and pointer up or
 * disabling resets all state.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace Sh.UnityUI {
    public class PressToClickButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
        [SerializeField] private TickEvent _onClick = new TickEvent();

        private float? _pressTime;
        private float _collectedInterval;
        private int _currentTickNumber;

        [Serializable]
        public class TickEvent : UnityEvent<int> {
        }

        protected void OnDisable() {
            _pressTime = null;
            _collectedInterval = 0;
            _currentTickNumber = 0;
        }

        public void OnPointerDown(PointerEventData eventData) {
            // A second pointer down while already held is ignored, so the acceleration timing is
            // not restarted.
            if(_pressTime.HasValue == true) return;
            _pressTime = Time.unscaledTime;
            _collectedInterval = 0;
            _currentTickNumber = 0;
        }

        public void OnPointerUp(PointerEventData eventData) {
            if (_pressTime.HasValue == true) {
                _pressTime = null;
                _collectedInterval = 0;
                _currentTickNumber = 0;
            }
        }

        protected void Update() {
            if (_pressTime.HasValue == false) return;
            const float startDelay = 0.5f;
            const float accelerationTime = 1.2f;
            const float intervalAtStart = 0.1f;
            const float intervalAtEnd = 0.04f;

            var d = Time.unscaledTime - _pressTime.Value - startDelay;
            if(d <= 0) return;

            // Time accumulates only after the start delay, so the first tick arrives one interval
            // after the delay ends.
            _collectedInterval += Time.unscaledDeltaTime;
            // Squared ease-in. For example, 0.6 s after press d = 0.1 gives a factor of 0.083,
            // squared 0.0069, for a delay of about 0.0996 s; at d = 0.6 the factor is 0.5, squared
            // 0.25, for a delay of 0.085 s.
            var factor = Mathf.Max(0, Mathf.Min(1, d / accelerationTime));
            factor *= factor;
            var delay = Mathf.Lerp(intervalAtStart, intervalAtEnd, factor);

            // A long frame can fire several ticks at once; the loop stops if a listener disables
            // or destroys this object.
            while (_collectedInterval > delay &&
                gameObject.activeSelf == true &&
                isActiveAndEnabled == true &&
                this != null) {
                _collectedInterval -= delay;
                _currentTickNumber++;
                if(_onClick != null) _onClick.Invoke(_currentTickNumber);
            }
        }
    }
}
