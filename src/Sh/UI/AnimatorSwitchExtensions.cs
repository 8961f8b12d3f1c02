using UnityEngine;

namespace Sh.UI
{
    /// <summary>
    /// Starts and stops an object's own animation (its Animator), as the quest dialog's claim
    /// button plays while a reward waits.
    /// </summary>
    public static class AnimatorSwitchExtensions
    {
        public static void Enable(this GameObject target)
        {
            SetAnimatorEnabled(target, true);
        }

        public static void Disable(this GameObject target)
        {
            SetAnimatorEnabled(target, false);
        }

        private static void SetAnimatorEnabled(GameObject target, bool value)
        {
            Animator animator = target.GetComponent<Animator>();
            if (animator != null)
            {
                animator.enabled = value;
            }
        }
    }
}
