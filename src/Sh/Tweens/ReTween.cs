/*
 * Tween moves a position from start to end with constant acceleration over the first half of its
 * time and equal deceleration over the second, passing each frame's position to a callback.
 * TweenPosition is a component that translates its object by a fixed delta over a duration and
 * then destroys itself.
 */
using UnityEngine;

namespace Sh.Tweens
{
    public class Tween
    {
        private static float _acceleration = 300;
        
        private readonly Vector3 _startPosition;
        private readonly Vector3 _endPosition;

        private readonly float _totalTime;
        private readonly float _totalTimeSquared;
        
        private float _currentTime;

        private readonly System.Action<Vector3> _setPositionFunction;

        public Tween(Vector3 startPosition, Vector3 endPosition, System.Action<Vector3> setPositionFunction)
        {        
            this._setPositionFunction = setPositionFunction;
            this._startPosition = startPosition;
            this._endPosition = endPosition;

            float totalLength = (this._endPosition - this._startPosition).magnitude;
            // For a zero-length move _totalTime stays 0, so IsCompleted is true at once and the
            // first Update sets the end position.
            if (totalLength <= float.Epsilon)
            {
                this.StopMovement();
                return;
            }

            // Covering half the distance L/2 in T/2 at acceleration a gives L/2 = a(T/2)²/2, so T²
            // = 4L/a; for L = 3, T = sqrt(12/300) = 0.2 s.
            this._totalTime = Mathf.Sqrt(4 * totalLength / _acceleration);
            this._totalTimeSquared = this._totalTime * this._totalTime;
        }

        public bool IsCompleted()
        {
            return this._currentTime >= this._totalTime;
        }

        public void Update()
        {
            this._currentTime += Time.deltaTime;
            if (this._currentTime >= this._totalTime)
            {
                this._setPositionFunction(this._endPosition);
                return;
            }
        
            float conditionalCurrentTime = Mathf.Min(this._currentTime, this._totalTime / 2.0f);
            float condpositionalCurrentTime = Mathf.Max(0.0f, this._currentTime - this._totalTime / 2.0f);
            // Progress from 0 to 1: the first term reaches 0.5 at T/2, and the remaining terms add
            // another 0.5 over the second half. For T = 0.2, t = 0.05 gives 2*0.0025/0.04 = 0.125.
            float currentTimeIntegral = 2 * conditionalCurrentTime * conditionalCurrentTime / this._totalTimeSquared +
                    2 * condpositionalCurrentTime / this._totalTime - 2 * condpositionalCurrentTime * condpositionalCurrentTime / this._totalTimeSquared;
            this._setPositionFunction(Vector3.Lerp(this._startPosition, this._endPosition, currentTimeIntegral));
        }
        
        private void StopMovement()
        {
        }
    }
    
    public class TweenPosition : MonoBehaviour
    {
        private Vector3 _delta;
        private Vector3 _curDelta;
        private float _duration;
        private float _originalDuration;
        
        public void Init(Vector3 delta, float duration)
        {
            _delta = delta;
            _duration = duration;
            _originalDuration = _duration;
            _curDelta = Vector3.zero;
        }

        public void Update()
        {
            // Each frame moves the share dt/originalDuration of the delta; once dt covers the
            // remaining time it moves the exact remainder, so the total equals the delta.
            Vector3 deltaToGo = Time.deltaTime >= _duration ? _delta - _curDelta : _delta * (Time.deltaTime / _originalDuration);
            _curDelta += deltaToGo;
            transform.Translate(deltaToGo);
            _duration -= Time.deltaTime;
            // The component removes itself when time runs out or when the full distance has been
            // covered.
            if (_duration <= 0.0f || _curDelta.magnitude >= _delta.magnitude)
            {
                Destroy(this);
            }
        }
    }
}
