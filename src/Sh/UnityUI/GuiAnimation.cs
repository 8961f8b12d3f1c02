using System;
using System.Collections;
using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// Show and hide animation of a dialog or panel: fades its CanvasGroup in or out over
    /// _duration seconds (unscaled time) and then runs the callback. An inactive object cannot run
    /// the fade, so it jumps to the end at once.
    /// </summary>
    public class GuiAnimation : MonoBehaviour
    {
        [SerializeField] private float _duration = 0.2f;

        private Coroutine _current;

        public void AnimateShow(Action onComplete = null)
        {
            Animate(0.0f, 1.0f, onComplete);
        }

        public void AnimateHide(Action onComplete)
        {
            Animate(1.0f, 0.0f, onComplete);
        }

        public bool AnimInProgress()
        {
            return _current != null;
        }

        private void Animate(float from, float to, Action onComplete)
        {
            CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
            if (canvasGroup == null) canvasGroup = gameObject.AddComponent<CanvasGroup>();
            if (_current != null)
            {
                StopCoroutine(_current);
                _current = null;
            }

            if (!gameObject.activeInHierarchy || _duration <= 0.0f)
            {
                canvasGroup.alpha = to;
                if (onComplete != null)
                {
                    onComplete();
                }
                return;
            }

            _current = StartCoroutine(Fade(canvasGroup, from, to, onComplete));
        }

        private IEnumerator Fade(CanvasGroup canvasGroup, float from, float to, Action onComplete)
        {
            float time = 0.0f;
            canvasGroup.alpha = from;
            while (time < _duration)
            {
                yield return null;
                time += Time.unscaledDeltaTime;
                canvasGroup.alpha = Mathf.Lerp(from, to, time / _duration);
            }

            _current = null;
            if (onComplete != null)
            {
                onComplete();
            }
        }
    }
}
