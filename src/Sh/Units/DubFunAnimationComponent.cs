/*
 * Pauses a unit's movement for the length of the animation that is playing, then resumes it. It
 * adds a 0.2 second reserve to that length and then removes itself.
 */
using System.Collections;
using UnityEngine;

namespace Sh.Units
{
    public class DubFunAnimationComponent : MonoBehaviour
    {
        private Unit _unit;

        protected void Awake()
        {
            _unit = GetComponentInParent<Unit>();
            _unit.GetMovement().StopMoving();
            string currentAnimationName = _unit.SkeletonAnimation.GetCurrentAnimationData().Name;
            var duration = _unit.SkeletonAnimation.GetAnimationDuration(currentAnimationName);

            StartCoroutine(DelayDestroy(duration));
        }

        private IEnumerator DelayDestroy(float delay)
        {
            const float setAnimationTimeReserve = 0.2f;
            yield return new WaitForSeconds(delay + setAnimationTimeReserve);
            _unit.GetMovement().Move();
            Destroy(this);
        }
    }
}
