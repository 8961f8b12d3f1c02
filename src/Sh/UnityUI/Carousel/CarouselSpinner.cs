/*
 * Drives a CarouselScrollRect's velocity every frame through a small state machine: free spinning
 * that accelerates to a cap, linear braking from the current speed, or a timed approach that halts
 * on a chosen item and then calls back. The public methods only swap the current State through
 * SetState, which always calls OnExit on the old state before OnEnter on the new one, so drag
 * locking and velocity resets stay paired. Update feeds unscaled frame time to the state, lets it
 * name a successor, and writes its velocity to the scroll rect. The one Settings instance is
 * passed by reference to every state created from it.
 */
using UnityEngine;

namespace Sh.UnityUI.Carousel
{
    public class CarouselSpinner : MonoBehaviour
    {
        [SerializeField]
        private CarouselScrollRect _scrollRect;

        [SerializeField]
        private Settings _settings;

        /// <summary>
        /// Starts in the inactive singleton, so Update does nothing until one of the public methods
        /// is called.
        /// </summary>
        private State _state = DisabledState.Instance;

        /// <summary>
        /// Кольцевой спиннер будет крутиться пока не вызовем StopSpin.
        /// </summary>
        public void SpinCyclically()
        {
            // A new state is created on each call, so velocity restarts from zero even if the
            // spinner was already moving; with defaults it reaches 3000 after 1.5 s.
            SetState(new SpinningState(_settings));
        }

        /// <summary>
        /// Замедлится и остановится там, где закончится торможение.
        /// </summary>
        public void StopSpin()
        {
            // Braking starts from the scroll rect's actual velocity rather than a value kept by
            // the spinner. It then falls at Deceleration (600 per second with defaults, so 5 s
            // from 3000) and hands over to the inactive state at zero.
            SetState(new StopSpinningState(_scrollRect.GetVelocity(), _settings));
        }

        /// <summary>
        /// Возвращает время, за которое спиннер разгоняется до максимальной скорости.
        /// </summary>
        public float GetFullAccelerationTime()
        {
            return _settings.FullAccelerationTime;
        }

        /// <summary>
        /// The order matters: the outgoing OnExit re-enables drag before the incoming OnEnter may
        /// disable it again. For example, going from Spinning to StopSpinOnTarget ends with drag
        /// still forced off.
        /// </summary>
        private void SetState(State state)
        {
            _state.OnExit(_scrollRect);
            _state = state;
            _state.OnEnter(_scrollRect);
        }

        protected void OnDestroy()
        {
            // The Unity null check skips the exit hook once the scroll rect is destroyed;
            // otherwise OnExit releases a forced drag lock or zeroes the speed.
            if (_scrollRect != null)
            {
                _state.OnExit(_scrollRect);
            }
        }

        /// <summary>
        /// Остановится на targetItem, потом вызовет onEnd.
        /// </summary>
        public void StopSpinOnTarget(int itemIndex, System.Action onEnd)
        {
            // The target approach starts at MaxVelocity whatever the current speed, and calls
            // onEnd once it settles. A null onEnd ends the state after its first frame, because
            // GetNewState keys off that delegate.
            SetState(new StopSpinOnTargetState(_scrollRect, itemIndex, onEnd, _settings));
        }

        protected void Update()
        {
            if (!_state.IsActive())
            {
                return;
            }

            // Unscaled time keeps the spin at the same speed when Time.timeScale is changed or set
            // to zero.
            _state.Update(Time.unscaledDeltaTime);
            // A transition is applied in the same frame as the update that caused it.
            var newState = _state.GetNewState();
            if (newState != null)
            {
                SetState(newState);
            }
            // Checked again because the successor may be inactive; its zero velocity is then not
            // pushed, and the scroll rect keeps whatever the outgoing OnExit set.
            if (!_state.IsActive())
            {
                return;
            }

            float currentVelocity = _state.GetCurrentVelocity();
            _scrollRect.SetVelocity(currentVelocity);
        }

        /// <summary>
        /// Spinning and braking read these values every frame. StopSpinOnTargetState also bakes
        /// several of them into values computed when it is constructed.
        /// </summary>
        [System.Serializable]
        public class Settings
        {
            [Header("Main algorithm settings")]
            public float MaxVelocity = 3000;
            public float FullAccelerationTime = 1.5f;
            public float FullDecelerationTime = 5f;

            [Header("Stop thresholds")]
            public float VelocityEpsilon = 10f;      // if velocity is lower or equal to this => finish
            public float DistanceThreshold = 5f;     // if distance is lower or equal to this => finish

            /// <summary>
            /// Used once the target has been overshot: the backward speed is the overshoot times
            /// AlarmDistanceToSpeedMultiplier. An error is logged when the overshoot exceeds
            /// AlarmThresholdDistance.
            /// </summary>
            [Header("Emergency settings")]
            public float AlarmDistanceToSpeedMultiplier = 2f;
            public float AlarmThresholdDistance = 200f;

            /// <summary>
            /// Within DistanceToUseSlowSpeed the speed is proportional to the distance left.
            /// Between that and DistanceToStartLerpSlowSpeed it blends toward the curve speed.
            /// </summary>
            [Header("Final slow speed")]
            public float DistanceToUseSlowSpeed = 100f;
            public float DistanceToStartLerpSlowSpeed = 500f;
            public float SlowSpeedDistanceToSpeedMultiplier = 1f;

            /// <summary>
            /// With defaults, Acceleration is 3000 / 1.5 = 2000 and Deceleration is 3000 / 5 = 600;
            /// a zero time yields an infinite rate.
            /// </summary>
            public float Acceleration { get { return MaxVelocity / FullAccelerationTime; } }
            public float Deceleration { get { return MaxVelocity / FullDecelerationTime; } }
        }

        /// <summary>
        /// CarouselSpinner.Update reads states through this contract. Update advances time,
        /// GetNewState returns a successor or null to stay, and IsActive false suppresses both
        /// updating and velocity output.
        /// </summary>
        public abstract class State
        {
            public abstract void OnEnter(CarouselScrollRect scrollRect);
            public abstract void Update(float dt);
            public abstract void OnExit(CarouselScrollRect scrollRect);
            public abstract bool IsActive();
            public abstract float GetCurrentVelocity();
            public abstract State GetNewState();
        }

        /// <summary>
        /// Idle state, shared as a lazily created singleton; every hook is a no-op.
        /// </summary>
        private class DisabledState : State
        {
            private static State _instance;
            public static State Instance { get { return _instance ?? (_instance = new DisabledState()); } }
            private DisabledState() { }
            public override void OnExit(CarouselScrollRect scrollRect) { }
            public override bool IsActive()
            {
                return false;
            }
            public override float GetCurrentVelocity()
            {
                return 0;
            }
            public override State GetNewState()
            {
                return null;
            }
            public override void OnEnter(CarouselScrollRect scrollRect) { }
            public override void Update(float dt) { }
        }

        /// <summary>
        /// Free spin: drag is forced off while it runs, and the state has no exit of its own.
        /// </summary>
        private class SpinningState : State
        {
            public SpinningState(Settings settings)
            {
                _settings = settings;
            }

            public override bool IsActive()
            {
                return true;
            }

            public override float GetCurrentVelocity()
            {
                return _velocity;
            }

            public override State GetNewState()
            {
                return null;
            }

            public override void OnEnter(CarouselScrollRect scrollRect)
            {
                scrollRect.SetDragEnabledForced(false);
            }

            public override void OnExit(CarouselScrollRect scrollRect)
            {
                scrollRect.SetDragEnabledForced(true);
            }

            public override void Update(float dt)
            {
                // For example, dt 0.02 with Acceleration 2000 adds 40 per frame until MaxVelocity
                // is reached.
                _velocity += dt * _settings.Acceleration;
                _velocity = Mathf.Min(_velocity, _settings.MaxVelocity);
            }

            private float _velocity = 0;
            private readonly Settings _settings;
        }

        /// <summary>
        /// Linear braking with no enter or exit hooks.
        /// </summary>
        private class StopSpinningState : State
        {
            public StopSpinningState(float currentVelocity, Settings settings)
            {
                _velocity = currentVelocity;
                _settings = settings;
            }

            public override bool IsActive()
            {
                return true;
            }

            public override float GetCurrentVelocity()
            {
                return _velocity;
            }

            public override State GetNewState()
            {
                // Update clamps velocity at zero, so this ends the state in the frame braking
                // completes. A zero or negative starting velocity ends it after one frame.
                if (_velocity <= 0)
                {
                    return DisabledState.Instance;
                }

                return null;
            }

            public override void OnEnter(CarouselScrollRect scrollRect)
            {
            }

            public override void OnExit(CarouselScrollRect scrollRect)
            {
            }

            public override void Update(float dt)
            {
                _velocity -= dt * _settings.Deceleration;
                _velocity = Mathf.Max(_velocity, 0);
            }

            private float _velocity;
            private readonly System.Action _onComplete;
            private readonly Settings _settings;
        }

        /// <summary>
        /// Dirty algorithm, but nobody cares...
        /// </summary>
        private class StopSpinOnTargetState : State
        {
            /// <summary>
            /// GetDistance gives the distance travelled t seconds after braking began.
            /// ConvertDistanceToVelocity inverts that to the speed that belongs to a travelled
            /// distance.
            /// </summary>
            private interface IAlgorithm
            {
                float GetDistance(float time); float ConvertDistanceToVelocity(float distance);
            }

            /// <summary>
            /// Distance is a + b·sin(c·t + d) with the angle clamped to [0, π/2]. Speed is
            /// b·c·cos(angle), which falls from maxVelocity at t = 0 to zero at t =
            /// fullDecelerationTime.
            /// </summary>
            private class TrigonometryDeceleration : IAlgorithm
            {

                /// <summary>
                /// The constants are solved so the curve starts at distance 0 with speed
                /// maxVelocity. c sweeps the angle from _d up to π/2 over the braking time, b fixes
                /// the initial speed, and a cancels the initial offset. With defaults (3000 and 5
                /// s), c = 0.05 / 5 = 0.01, b ≈ 6.0e6, and the total distance a + b comes to about
                /// 7502, close to the 7500 a linear stop would need, because the angle span is
                /// small.
                /// </summary>
                public TrigonometryDeceleration(float fullDecelerationTime, float maxVelocity)
                {
                    _d = 1.5207964f;
                    _c = (1.5707964f - _d) / fullDecelerationTime;
                    _b = maxVelocity / (_c * Mathf.Cos(_d));
                    _a = -_b * Mathf.Sin(_d);
                }

                public float GetDistance(float time)
                {
                    return _a + _b * Mathf.Sin(AngleFromTime(time));
                }

                public float ConvertDistanceToVelocity(float distance)
                {
                    return TimeToVelocity(DistanceToTime(distance));
                }

                private float DistanceToTime(float distance)
                {
                    // This inverts GetDistance. The asin result covers the clamped angle range for
                    // distances between 0 and a + b.
                    float y = Mathf.Asin((distance - _a) / _b);
                    return (y - _d) / _c;
                }

                /// <summary>
                /// This is the time derivative of GetDistance.
                /// </summary>
                private float TimeToVelocity(float time)
                {
                    return _b * _c * Mathf.Cos(AngleFromTime(time));
                }

                private float AngleFromTime(float time)
                {
                    // Past the braking time the clamp holds distance at a + b and speed at zero.
                    return Mathf.Clamp(_c * time + _d, 0f, 1.5707964f);
                }

                private readonly float _a, _b, _c, _d;
            }

            public StopSpinOnTargetState(CarouselScrollRect scrollRect, int itemIndex, System.Action onEnd,
                Settings settings)
            {
                _algorithm = new TrigonometryDeceleration(settings.FullDecelerationTime, settings.MaxVelocity);
                _settings = settings;
                _scrollRect = scrollRect;
                _currentVelocity = _settings.MaxVelocity;
                _itemIndex = itemIndex;
                _onEnd = onEnd;
                // A random offset within ±0.4 item sizes, drawn once and passed with the target
                // index to every EstimateDistanceToElement call.
                _randomDelta = _scrollRect.GetItemSize() * Random.Range(-1f, 1f) * 0.4f;
                // The length of one loop through all data elements. The constructor and
                // GetAdjustedDistanceToElement treat distances that differ by whole multiples of
                // it as reaching the same item.
                _fullCycleLength = (_scrollRect.GetItemSize() + _scrollRect.GetSpacing()) * _scrollRect.GetTotalDataElementsCount();
                // The curve's total braking distance, about 7502 with default settings.
                _normalStoppingDistance = _algorithm.GetDistance(settings.FullDecelerationTime);

                // compute _timeToStartStop, when to start real stopping logic
                float firstForwardDistance = GetDistanceToElement(true);
                // Adds whole cycles until the forward distance covers a full braking run; the
                // positive-length guard stops an endless loop when the cycle length is zero. For
                // example, forward 1200, cycle 4000 and stopping distance 7500 go 1200, 5200,
                // 9200.
                for (; (firstForwardDistance < _normalStoppingDistance) && (_fullCycleLength > 0); firstForwardDistance += _fullCycleLength)
                {
                    // do nothing, just find minimal scroll which is bigger or equal to normal stopping distance
                }
                // The time spent cruising at MaxVelocity before braking starts; in that example it
                // is (9200 - 7500) / 3000 ≈ 0.57 s.
                _timeToStartStop = (firstForwardDistance - _normalStoppingDistance) / _settings.MaxVelocity;
            }

            public override void OnEnter(CarouselScrollRect scrollRect)
            {
                scrollRect.SetDragEnabledForced(false);
            }

            public override void Update(float dt)
            {
                // Each step is capped at 0.25 s, so a long frame cannot skip most of the braking
                // curve.
                _timeFromStart += Mathf.Min(dt, 0.25f);
                // The actual position is not checked during the cruise phase.
                if (_timeFromStart < _timeToStartStop)
                {
                    // first just accelerate
                    _currentVelocity = _settings.MaxVelocity;
                    return;
                }

                // normal state
                float timeFromStoppingStart = _timeFromStart - _timeToStartStop;
                float realDistanceToElement = GetDistanceToElement(false);

                // Where the item should be now if braking follows the curve exactly. It falls from
                // the full stopping distance to 0 at FullDecelerationTime and stays 0 afterwards.
                float desiredDistanceToElement = timeFromStoppingStart <= _settings.FullDecelerationTime
                    ? _normalStoppingDistance - _algorithm.GetDistance(timeFromStoppingStart)
                    : 0;
                // Picks the cycle-shifted copy of the real distance that is nearest the desired
                // one, so a wrapped carousel is not read as a whole loop off.
                var adjustedRealDistanceToElement = GetAdjustedDistanceToElement(realDistanceToElement, desiredDistanceToElement);

                // A negative distance means the target is behind, so the speed turns negative. At
                // or beyond the stopping distance the state keeps cruising. Otherwise the speed is
                // read off the curve for the distance already covered, so the speed follows
                // position rather than elapsed time.
                if (adjustedRealDistanceToElement < 0)
                {
                    // too far, just go back (boost)
                    if (!_errorSent && (adjustedRealDistanceToElement < -_settings.AlarmThresholdDistance))
                    {
                        // This is logged at most once per target stop, and only when the overshoot
                        // exceeds AlarmThresholdDistance (200 by default).
                        ErrorHandler.LogError("CarouselSpinner.StopSpinOnTargetState.Update too far", Statistics.ClientErrorType.LotteryCarouselError);
                        _errorSent = true;
                    }

                    // The backward speed is proportional to the overshoot, e.g. -50 × 2 = -100
                    // with defaults.
                    _currentVelocity = adjustedRealDistanceToElement * _settings.AlarmDistanceToSpeedMultiplier;
                }
                else if (adjustedRealDistanceToElement >= _normalStoppingDistance)
                {
                    // distance is too big, just go with normal speed
                    _currentVelocity = _settings.MaxVelocity;
                }
                else
                {
                    // if smaller than normal stopping - compute current velocity (start / back)
                    _currentVelocity = _algorithm.ConvertDistanceToVelocity(_normalStoppingDistance - adjustedRealDistanceToElement);
                    // Near the target, FinalSlowDownAlgorithm replaces or blends the curve speed.
                    _currentVelocity = FinalSlowDownAlgorithm(_currentVelocity, adjustedRealDistanceToElement, _settings);
                }

                // Uses the unadjusted distance, so finishing depends on the distance
                // EstimateDistanceToElement reports, not on a cycle-shifted copy.
                CheckForFinish(realDistanceToElement);
            }

            /// <summary>
            /// Up to DistanceToUseSlowSpeed, the speed is distance × multiplier, with its magnitude
            /// raised to at least 0.9 × VelocityEpsilon. That keeps it moving toward the target
            /// while staying under the finish threshold: with defaults, 4 units left gives 9 rather
            /// than 4.
            /// </summary>
            private static float FinalSlowDownAlgorithm(float currentVelocity, float adjustedRealDistanceToElement, Settings settings)
            {
                const float percentLeft = 0.9f;

                if (adjustedRealDistanceToElement <= settings.DistanceToUseSlowSpeed)
                {
                    float newVelocity = adjustedRealDistanceToElement * settings.SlowSpeedDistanceToSpeedMultiplier;
                    float newAbsVelocity = settings.VelocityEpsilon * percentLeft;
                    if (Mathf.Abs(newVelocity) > newAbsVelocity)
                    {
                        return newVelocity;
                    }
                    // Mathf.Sign returns 1 for zero, so at exactly zero distance the speed is +9
                    // with defaults.
                    return Mathf.Sign(newVelocity) * newAbsVelocity;
                }

                if (adjustedRealDistanceToElement < settings.DistanceToStartLerpSlowSpeed)
                {
                    // mult runs from 0 at DistanceToUseSlowSpeed to 1 at
                    // DistanceToStartLerpSlowSpeed. With defaults, a distance of 300 gives 0.5,
                    // halfway between a speed of 300 and the curve speed.
                    float mult = (adjustedRealDistanceToElement - settings.DistanceToUseSlowSpeed) / (settings.DistanceToStartLerpSlowSpeed - settings.DistanceToUseSlowSpeed);
                    return Mathf.Lerp(adjustedRealDistanceToElement * settings.SlowSpeedDistanceToSpeedMultiplier, currentVelocity, mult);
                }

                return currentVelocity;
            }

            /// <summary>
            /// Finishing needs the position within DistanceThreshold and the speed within
            /// VelocityEpsilon. It then zeroes the speed and fires onEnd once, after which
            /// GetNewState moves to the inactive state in the same frame.
            /// </summary>
            private void CheckForFinish(float realDistanceToElement)
            {
                if (Mathf.Abs(realDistanceToElement) > _settings.DistanceThreshold)
                {
                    return;
                }

                if (Mathf.Abs(_currentVelocity) > _settings.VelocityEpsilon)
                {
                    return;
                }

                _currentVelocity = 0;
                if (_onEnd != null)
                {
                    _onEnd();
                    _onEnd = null;
                }
            }

            /// <summary>
            /// Only adds cycles and never subtracts them: it steps forward while the next shifted
            /// value is closer to the desired one. For example, real -300, desired 3700 and cycle
            /// 4000 give 3700; a zero cycle length stops at once.
            /// </summary>
            private float GetAdjustedDistanceToElement(float realDistanceToElement, float desiredDistanceToElement)
            {
                float result = realDistanceToElement;
                for (; (Mathf.Abs(result - desiredDistanceToElement) > Mathf.Abs(result + _fullCycleLength - desiredDistanceToElement));
                     result += _fullCycleLength)
                {
                    // do nothing, find optimal option
                }
                return result;
            }

            /// <summary>
            /// Zeroes the scroll rect's speed and releases the drag lock, whether the stop finished
            /// or another SetState interrupted it.
            /// </summary>
            public override void OnExit(CarouselScrollRect scrollRect)
            {
                scrollRect.SetVelocity(0);
                scrollRect.SetDragEnabledForced(true);
            }

            public override bool IsActive()
            {
                return true;
            }

            public override float GetCurrentVelocity()
            {
                return _currentVelocity;
            }

            public override State GetNewState()
            {
                if (_onEnd != null)
                {
                    return null;
                }

                return DisabledState.Instance;
            }

            /// <summary>
            /// A destroyed scroll rect reads as distance 0. The forward-only mode is used once, in
            /// the constructor, to plan the cruise; the per-frame checks use the other mode.
            /// </summary>
            private float GetDistanceToElement(bool onlyForward)
            {
                if (_scrollRect == null)
                {
                    return 0f;
                }

                return _scrollRect.EstimateDistanceToElement(_itemIndex, _randomDelta, onlyForward ? 0f : -1000f);
            }

            private readonly int _itemIndex;
            private readonly CarouselScrollRect _scrollRect;
            /// <summary>
            /// Cleared after it fires; being null is the finished flag that GetNewState reads.
            /// </summary>
            private System.Action _onEnd;
            private float _currentVelocity;
            private readonly float _randomDelta;
            private readonly float _timeToStartStop;
            private float _timeFromStart;
            private readonly float _normalStoppingDistance;
            private readonly float _fullCycleLength;
            private readonly Settings _settings;
            private readonly IAlgorithm _algorithm;
            private bool _errorSent;
        }
    }
}
