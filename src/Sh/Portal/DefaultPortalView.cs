/*
 * Drives a portal's Spine animations, alternating a repeated hands clip with an occasional goblin
 * clip. In the battles state each hands completion replays hands, until a one-second coroutine has
 * counted 20 ticks. After that, the next completion plays a goblin clip, and goblin completion
 * returns to hands. The shop and inactive states hide both figures and clear the active flag. The
 * tick count, ready flag and last goblin clip name are static, so every instance shares them.
 */
using System.Collections;
using UnityEngine;

namespace Sh.Portal
{
    public class DefaultPortalView : ConcretePortalView
    {
        [SerializeField]
        private Spine.Unity.SkeletonAnimation _portalAnimation;
        
        [SerializeField]
        private Spine.Unity.SkeletonAnimation _handsAnimation;
        
        [SerializeField]
        private Spine.Unity.SkeletonAnimation _goblinAnimation;
        
        /// <summary>
        /// Both skeletons feed one Complete handler, which tells them apart by _curAnimState.
        /// </summary>
        public override void Init()
        {
            _handsAnimation.Initialize(overwrite: false);
            _goblinAnimation.Initialize(overwrite: false);

            if (_handsAnimation.AnimationState != null)
            {
                _handsAnimation.AnimationState.Complete += OnAnimationComplete;
            }

            if (_goblinAnimation.AnimationState != null)
            {
                _goblinAnimation.AnimationState.Complete += OnAnimationComplete;
            }
        }

        public override void Uninit()
        {
            if (_handsAnimation.AnimationState != null)
            {
                _handsAnimation.AnimationState.Complete -= OnAnimationComplete;
            }

            if (_goblinAnimation.AnimationState != null)
            {
                _goblinAnimation.AnimationState.Complete -= OnAnimationComplete;
            }
        }

        /// <summary>
        /// Only the figures are hidden. A timer coroutine already running keeps counting.
        /// </summary>
        public override void SetInactiveState()
        {
            _activeState = false;
            _curAnimState = AnimationState.None;
            SetPortalAnimation(_closedPortalAnimName);
            _handsAnimation.gameObject.SetActive(false);
            _goblinAnimation.gameObject.SetActive(false);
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
            _curAnimState = AnimationState.None;
            SetPortalAnimation(_openPortalAnimName);
            _handsAnimation.gameObject.SetActive(false);
            _goblinAnimation.gameObject.SetActive(false);
        }
        
        private void SetPortalAnimation(string animName)
        {
            _portalAnimation.AnimationName = null;
            _portalAnimation.AnimationName = animName;
        }

        private void OnEnable()
        {
            PlayAnimation();
        }

        /// <summary>
        /// From no state it plays goblin if ready, otherwise hands. Whenever hands is current, the
        /// timer restarts. A restart replaces the coroutine but keeps the static tick count.
        /// </summary>
        private void PlayAnimation()
        {
            if (!gameObject.activeInHierarchy || !_activeState)
            {
                return;
            }
            
            if (_curAnimState == AnimationState.None)
            {
                if (_canStartGoblinAnimation)
                {
                    PlayGoblinAnimation();
                }
                else
                {
                    PlayHandsAnimation();
                }
            }

            if (_curAnimState == AnimationState.Hands)
            {
                StartAnimationTimer();
            }
        }

        /// <summary>
        /// The clip doesn't loop, so its Complete event drives the next choice in
        /// OnAnimationComplete.
        /// </summary>
        private void PlayHandsAnimation()
        {
            _curAnimState = AnimationState.Hands;
            _handsAnimation.gameObject.SetActive(true);
            _goblinAnimation.gameObject.SetActive(false);
            _handsAnimation.AnimationState.SetAnimation(0, _handsAnimName, loop: false);
            StartAnimationTimer();
        }

        /// <summary>
        /// Picks the goblin clip other than the last one played. The static last name starts as the
        /// first clip, so plays go second, first, second, and so on.
        /// </summary>
        private void PlayGoblinAnimation()
        {
            _canStartGoblinAnimation = false;
            _curAnimState = AnimationState.Goblin;
            _handsAnimation.gameObject.SetActive(false);
            _goblinAnimation.gameObject.SetActive(true);
            var animName = _lastGoblinAnimation == _goblinAnim1Name ? _goblinAnim2Name : _goblinAnim1Name;
            _goblinAnimation.AnimationState.SetAnimation(0, animName, loop: false);
            _lastGoblinAnimation = animName;
        }
        
        /// <summary>
        /// After hands, plays goblin if the 20-tick countdown has finished, otherwise hands again.
        /// After any other state it returns to hands, which restarts the timer.
        /// </summary>
        private void OnAnimationComplete(Spine.AnimationState state, int trackIndex, int loopCount)
        {
            if (_curAnimState == AnimationState.Hands)
            {
                if (_canStartGoblinAnimation)
                {
                    PlayGoblinAnimation();
                }
                else
                {
                    PlayHandsAnimation();
                }
            }
            else
            {
                PlayHandsAnimation();
            }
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
        /// Counts one-second ticks up to 20, marks the goblin ready and exits. It plays nothing
        /// itself, so the goblin waits for the current hands clip to complete.
        /// </summary>
        private IEnumerator TickAnimationTimer()
        {
            while (!_canStartGoblinAnimation)
            {
                yield return new WaitForSeconds(_tickPeriod);
                _handsAnimationTime++;

                if (_handsAnimationTime >= _handsAnimPeriod)
                {
                    _canStartGoblinAnimation = true;
                    _handsAnimationTime = 0;
                    break;
                }
            }
        }
        
        /// <summary>
        /// Returns false in the inactive state, which sets the close clip.
        /// </summary>
        public override bool ShouldFullyRotate()
        {
            return _portalAnimation.AnimationName == _openPortalAnimName;
        }
        
        private enum AnimationState
        {
            None,
            Hands,
            Goblin,
        }
        
        private const string _openPortalAnimName = "open";
        private const string _closedPortalAnimName = "close";
        private const string _handsAnimName = "animation";
        private const string _goblinAnim1Name = "animation1";
        private const string _goblinAnim2Name = "animation2";
        private const float _tickPeriod = 1f;
        private const float _handsAnimPeriod = 20f;
        
        private static float _handsAnimationTime;
        private static bool _canStartGoblinAnimation;
        private static string _lastGoblinAnimation = _goblinAnim1Name;

        private PortalController _portal;
        private AnimationState _curAnimState;
        private Coroutine _animationCoroutine;
        private bool _activeState;
    }
}
