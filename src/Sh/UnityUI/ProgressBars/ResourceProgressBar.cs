/*
 * A value bar tied to one resource type. It exposes a point for that resource, replays a bubble
 * animation on animated updates, and can pulse a highlight frame.
 */
using System.Collections;
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.ProgressBars {
    public class ResourceProgressBar : ValueProgressBar {
        [SerializeField] private ResourceType type = ResourceType.GOLD;
        [SerializeField] private RectTransform resourcePoint;
        [SerializeField] private Animator resourceAnimator;
        [SerializeField] private CanvasGroup highlightFrame;

        private IEnumerator _flashing;

        public ResourceType ResourceType => type;

        public RectTransform GetResourcePoint() {
            return resourcePoint;
        }

        public override void SetProgressAnimated(int maxValue, int currentValue,
            float animationDuration = AnimationDuration) {
            base.SetProgressAnimated(maxValue, currentValue, animationDuration);

            if (gameObject.activeInHierarchy == false) return;
            if (resourceAnimator != null) {
                // The bubble restarts only after the current state on layer 0 has played through
                // (normalizedTime ≥ 1), so quick repeated updates do not cut it short.
                if (resourceAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1) {
                    resourceAnimator.Rebind();
                    resourceAnimator.Play("ResourceBubble");
                }
            }
        }

        public void Flash() {
            if (gameObject.activeInHierarchy == false) return;
            // Only one flash runs at a time; calls during a flash are ignored until it ends.
            if (highlightFrame == null || _flashing != null) return;
            _flashing = FlashCoroutine();
            StartCoroutine(_flashing);
        }

        private IEnumerator FlashCoroutine() {
            // Lasts about π seconds; the alpha (sin(4t) + 1) / 2 swings between 0 and 1 with a
            // period of π/2, giving two full pulses.
            float flashDuration = 3.1415927f;
            highlightFrame.gameObject.SetActive(true);
            while (flashDuration > 0) {
                flashDuration -= Time.deltaTime;
                highlightFrame.alpha = (Mathf.Sin(flashDuration * 4) + 1) / 2;
                yield return null;
            }

            highlightFrame.gameObject.SetActive(false);
            _flashing = null;
        }

        protected override void OnEnable() {
            base.OnEnable();
            // Disabling stops coroutines, so an unfinished flash resumes from where it stopped
            // when the bar is enabled again.
            if (_flashing != null) StartCoroutine(_flashing);
        }
    }
}
