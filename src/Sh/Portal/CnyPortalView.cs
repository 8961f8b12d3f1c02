/*
 * Drives a portal's Spine animations, with a dragons clip that plays once per countdown. In the
 * battles state the portal shows its open clip, and a one-second coroutine counts to 15 ticks. At
 * 15 the dragons play once, and their completion restarts the countdown. The shop and inactive
 * states hide the dragons and clear the active flag, so a finished countdown only marks the
 * dragons ready. The tick count and ready flag are static, so every instance shares them.
 */
using System.Collections;
using UnityEngine;

namespace Sh.Portal
{
    public class CnyPortalView : ConcretePortalView
    {
        [SerializeField]
        private Spine.Unity.SkeletonAnimation _portalAnimation;
        
        [SerializeField]
        private Spine.Unity.SkeletonAnimation _dragonsAnimation;
        
        /// <summary>
        /// Complete is subscribed only if Initialize produced an animation state. Uninit removes
        /// the same handler under the same check.
        /// </summary>
        public override void Init()
        {
            _dragonsAnimation.Initialize(overwrite: false);

            if (_dragonsAnimation.AnimationState != null)
            {
                _dragonsAnimation.AnimationState.Complete += OnAnimationComplete;
            }
        }

        public override void Uninit()
        {
            if (_dragonsAnimation.AnimationState != null)
            {
                _dragonsAnimation.AnimationState.Complete -= OnAnimationComplete;
            }
        }

        public override void SetInactiveState()
        {
            _activeState = false;
            SetPortalAnimation(_closedPortalAnimName);
            _dragonsAnimation.gameObject.SetActive(false);
            _curAnimState = AnimationState.None;
        }

        public override void SetActiveStateBattles()
        {
            _activeState = true;
            SetPortalAnimation(_openPortalAnimName);
            PlayAnimation();
        }

        public override void SetActiveStateShop()
        {
            _activeState = false;
            SetPortalAnimation(_openPortalAnimName);
            _dragonsAnimation.gameObject.SetActive(false);
            _curAnimState = AnimationState.None;
        }
        
        /// <summary>
        /// Assigning null first means assigning animName is never a same-value assignment.
        /// </summary>
        private void SetPortalAnimation(string animName)
        {
            _portalAnimation.AnimationName = null;
            _portalAnimation.AnimationName = animName;
        }

        /// <summary>
        /// Re-enabling resumes the cycle. PlayAnimation returns at once unless the object is active
        /// in the hierarchy and in the battles state.
        /// </summary>
        private void OnEnable()
        {
            PlayAnimation();
        }

        private void PlayAnimation()
        {
            if (!gameObject.activeInHierarchy || !_activeState)
            {
                return;
            }
            
            // Acts only when no dragons clip is running. If the countdown isn't done, the dragons
            // stay hidden and the timer restarts, which replaces the coroutine but keeps the
            // static tick count.
            if (_curAnimState == AnimationState.None)
            {
                if (_canStartDragonsAnimation)
                {
                    PlayDragonsAnimation();   
                }
                else
                {
                    _dragonsAnimation.gameObject.SetActive(false);
                    StartAnimationTimer();
                }
            }
        }
        
        private void PlayDragonsAnimation()
        {
            _canStartDragonsAnimation = false;
            _curAnimState = AnimationState.Dragons;
            _dragonsAnimation.gameObject.SetActive(true);
            _dragonsAnimation.AnimationState.SetAnimation(0, _dragonsAnimName, false);
        }

        /// <summary>
        /// Runs when the non-looping dragons clip ends. The count goes back to 0, so the next play
        /// needs a full 15 ticks.
        /// </summary>
        private void OnAnimationComplete(Spine.AnimationState state, int trackIndex, int loopCount)
        {
            _curAnimState = AnimationState.None;
            _dragonsAnimationTime = 0;
            StartAnimationTimer();
        }

        private void StartAnimationTimer()
        {
            if (_animationCoroutine != null)
            {
                StopCoroutine(_animationCoroutine);
            }

            _animationCoroutine = StartCoroutine(TickAnimationTimer());
        }
        
        /// <summary>
        /// Waits one second per tick. At 15 ticks it marks the dragons ready and calls
        /// PlayAnimation, which plays them only if this view is still active in battles.
        /// </summary>
        private IEnumerator TickAnimationTimer()
        {
            while (!_canStartDragonsAnimation)
            {
                yield return new WaitForSeconds(_tickPeriod);
                _dragonsAnimationTime++;

                if (_dragonsAnimationTime >= _dragonsAnimPeriod)
                {
                    _canStartDragonsAnimation = true;
                    _dragonsAnimationTime = 0;
                    PlayAnimation();
                    break;
                }
            }
        }
        
        public override bool ShouldFullyRotate()
        {
            return _portalAnimation.AnimationName == _openPortalAnimName;
        }
        
        private enum AnimationState
        {
            None,
            Dragons,
        }
        
        private const string _openPortalAnimName = "open";
        private const string _closedPortalAnimName = "close";
        private const string _dragonsAnimName = "animation";
        private const float _tickPeriod = 1f;
        private const float _dragonsAnimPeriod = 15f;
        
        private static float _dragonsAnimationTime;
        private static bool _canStartDragonsAnimation;

        private AnimationState _curAnimState;
        private Coroutine _animationCoroutine;
        private bool _activeState;
    }
}
