/*
 * Fills a bar by moving progressImage's anchor: anchorMax.x grows from the left, or anchorMin.x
 * moves in from the right when reverse is set. Progress is current/max clamped to 0..1, then
 * remapped into _minProgress..1 so small values still show. SetProgress draws immediately, while
 * SetProgressAnimated interpolates in a coroutine that is kept in _progressCoroutine and restarted
 * from OnEnable. While _delaySetValue is set, the bar draws empty until Start's coroutine measures
 * the rects one frame later.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.ProgressBars {
    public class BaseProgressBar : MonoBehaviour {
        [SerializeField] private Image progressImage;
        [SerializeField] private bool reverse;

        protected const float AnimationDuration = 1.5f;

        protected int _maxValue;
        protected int _currentValue;
        public int CurrentValue => _currentValue;
        /// <summary>
        /// Invoked by OnTap with this bar as the argument.
        /// </summary>
        public Action<BaseProgressBar> OnTapAction;
        /// <summary>
        /// The running or pending fill animation; while it is non-null, OnEnable starts it again.
        /// </summary>
        private IEnumerator _progressCoroutine;

        /// <summary>
        /// While true, UpdateProgress draws 0 whatever the values; SetProgress or the measurement
        /// coroutine clears it.
        /// </summary>
        [SerializeField] private bool _delaySetValue = true;

        // for correct view with small value
        private float _minProgress = 0f;

        public void Start() {
            if (progressImage == null) return;

            // When the delay is off, _minProgress stays 0 and no measurement is made.
            if (_delaySetValue) {
                StartCoroutine(InitMinProgressCoroutine());
            }
        }

        private IEnumerator InitMinProgressCoroutine() {
            // wait for stop generate rectTransform error on start
            yield return null;
            RectTransform rectTransformBack = GetComponent<RectTransform>();
            RectTransform rectTransformProgress = progressImage.GetComponent<RectTransform>();

            // rect.width minus sizeDelta.x is the width coming from the anchors; when it is zero
            // no minimum is applied. Otherwise, for example, a back width of 200 and a progress
            // sizeDelta.x of −20 give 1 − 200/220 ≈ 0.09.
            if (rectTransformBack.rect.width - rectTransformBack.sizeDelta.x < 0.000001f) {
                _minProgress = 0.0f;
            } else {
                _minProgress = 1.0f - rectTransformBack.rect.width / (rectTransformBack.rect.width - rectTransformProgress.sizeDelta.x);
            }

            _delaySetValue = false;
            // Redraws with the measured minimum, using whatever values were set during the wait.
            UpdateProgress();
        }

        public virtual void SetProgress(int maxValue, int currentValue) {
            // Stops any animation so it cannot overwrite the value set here.
            if (_progressCoroutine != null) {
                StopCoroutine(_progressCoroutine);
                _progressCoroutine = null;
            }

            _maxValue = maxValue;
            _currentValue = currentValue;
            // An explicit value ends the delay, so it shows even before measurement; the
            // measurement coroutine still redraws later.
            _delaySetValue = false;
            UpdateProgress();
        }

        protected virtual void OnEnable() {
            if (_progressCoroutine != null) {
                StartCoroutine(_progressCoroutine);
            }
        }

        public virtual void SetProgressAnimated(int maxValue, int currentValue, float animationDuration = AnimationDuration) {
            _maxValue = maxValue;
            // Coroutines cannot run on an inactive object, so the target is drawn at once and a
            // new coroutine is stored for OnEnable to start.
            if (!gameObject.activeInHierarchy) {
                _currentValue = currentValue;
                UpdateProgress();
                if (_progressCoroutine != null) {
                    StopCoroutine(_progressCoroutine);
                    _progressCoroutine = null;
                }

                _progressCoroutine = ProgressCoroutine(currentValue, animationDuration);
                return;
            }

            // Only one fill animation runs at a time; a new call replaces it.
            if (_progressCoroutine != null) StopCoroutine(_progressCoroutine);
            _progressCoroutine = ProgressCoroutine(currentValue, animationDuration);
            StartCoroutine(_progressCoroutine);
        }

        private IEnumerator ProgressCoroutine(int currentValue, float animationDuration) {
            // Animates from the value currently held; _currentValue takes the end value once the
            // animation finishes.
            var fromProgress = GetProgress(_maxValue, _currentValue);
            var toProgress = GetProgress(_maxValue, currentValue);
            float playTime = 0;

            // Uses scaled deltaTime, so the animation follows the time scale and stops advancing
            // at 0.
            while (playTime < animationDuration) {
                UpdateProgress(Mathf.Lerp(fromProgress, toProgress, playTime / animationDuration));
                playTime += Time.deltaTime;
                yield return null;
            }

            _currentValue = currentValue;
            UpdateProgress(toProgress);
            _progressCoroutine = null;
        }

        private float GetProgress(int maxValue, int currentValue) {
            // A zero max or zero current draws empty, and current at or above max draws full.
            if (maxValue == 0 || currentValue == 0) {
                return 0f;
            }
            return currentValue >= maxValue ? 1f : currentValue / (float)maxValue;
        }
        private void UpdateProgress() {
            if (_delaySetValue) {
                UpdateProgress(0.0f);
                return;
            }

            UpdateProgress(GetProgress(_maxValue, _currentValue));
        }

        private void UpdateProgress(float progress) {
            // For example, with _minProgress 0.1 a progress of 0.5 is drawn as 0.1 + 0.5 × 0.9 =
            // 0.55.
            progress = _minProgress + progress * (1.0f - _minProgress);

            if (progressImage == null) return;
            if (reverse) {
                // With reverse set the image spans from 1 − progress to the right edge, so it
                // fills from the right.
                progressImage.rectTransform.anchorMin = new Vector2(1 - progress, 0);
            } else {
                progressImage.rectTransform.anchorMax = new Vector2(progress, 1);
            }
        }

        public virtual void OnTap() {
            if(OnTapAction != null) OnTapAction(this);
        }

        public void SetColor(UnityEngine.Color color) {
            progressImage.color = color;
        }

        public void SetSprite(Sprite sprite) {
            progressImage.sprite = sprite;
        }
    }
}
