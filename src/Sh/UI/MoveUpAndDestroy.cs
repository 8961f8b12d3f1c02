/*
 * Destroys its GameObject once the animator's first layer completes one pass of its state, or at
 * once without an animator.
 */
using UnityEngine;

namespace Sh.UI
{
    public class MoveUpAndDestroy : MonoBehaviour
    {
        [SerializeField]
        private Animator _animator;

        public void Update()
        {
            if(_animator == null || _animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
            {
                Destroy(gameObject);
            }
        }
    }
}
