/*
 * Controls one Animator clip on this object. StartAnimation activates the object and replays the
 * clip from a rebind at speed 1.6, and SetSlowAnimation drops the speed to 1.0. StopAnimation
 * rebinds, freezes and hides the object.
 */
namespace Sh.UnityUI.Dialogs.Gemstones.UpgradeGemstones
{
    using UnityEngine;

    public class GemstoneAnimatedProgress : MonoBehaviour
    {
        [SerializeField]
        private Animator _animator;

        private const string AnimationName = "progresshead_a1";

        public void StartAnimation()
        {
            gameObject.SetActive(true);
            _animator.Rebind();
            _animator.speed = 1.6f;
            _animator.Play(AnimationName);
        }

        public void StopAnimation()
        {
            _animator.Rebind();
            _animator.speed = 0;
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Each trigger setter resets the other trigger, so at most one of them is pending at a
        /// time.
        /// </summary>
        public void SetInterruptTreigger()
        {
            _animator.SetTrigger("Interrupt");
            _animator.ResetTrigger("restart");
        }

        public void SetRestartTrigger()
        {
            _animator.SetTrigger("restart");
            _animator.ResetTrigger("Interrupt");
        }

        public void SetSlowAnimation()
        {
            _animator.speed = 1.0f;
        }
    }
}
