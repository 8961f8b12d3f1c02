/*
 * Adds a text label to the base bar, formatted according to valueFormat. Animated updates run a
 * second coroutine alongside the base fill animation; it steps the shared _currentValue each frame
 * and rewrites the text. Custom shows the string from SetText, and LeftTime shows max minus
 * current as a duration in seconds. Every value change ends with UpdateInfo so the text matches
 * the fill.
 */
using System.Collections;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.ProgressBars {
    public class ValueProgressBar : BaseProgressBar {
        [SerializeField] private Text valueText;
        [SerializeField] private ProgressTextFormat valueFormat = ProgressTextFormat.Current;

        public enum ProgressTextFormat {
            None,
            Current,
            CurrentAndMax,
            Percents,
            Custom,
            LeftTime,
        }

        private string _text;
        /// <summary>
        /// Kept apart from the base class's private coroutine of the same name; OnEnable restarts
        /// both.
        /// </summary>
        private IEnumerator _progressCoroutine;

        public override void SetProgress(int maxValue, int currentValue) {
            // Stops only the text animation; base.SetProgress stops the fill animation.
            if (_progressCoroutine != null) {
                StopCoroutine(_progressCoroutine);
                _progressCoroutine = null;
            }
            base.SetProgress(maxValue, currentValue);
            UpdateInfo();
        }

        public void SetTextFormat(ProgressTextFormat textFormat) {
            valueFormat = textFormat;
            UpdateInfo();
        }

        public void SetText(string text) {
            _text = text;
            // Switches the format to Custom, so later progress updates keep showing this text
            // until the format is changed.
            valueFormat = ProgressTextFormat.Custom;
            UpdateInfo();
        }

        protected override void OnEnable() {
            base.OnEnable();

            if (_progressCoroutine != null) {
                StartCoroutine(_progressCoroutine);
            }
        }

        public override void SetProgressAnimated(int maxValue, int currentValue,
            float animationDuration = AnimationDuration) {
            base.SetProgressAnimated(maxValue, currentValue, animationDuration);
            // The base call has already set _currentValue to the target while inactive, so the
            // text shows the target at once.
            if (!gameObject.activeInHierarchy) {
                UpdateInfo();
                if (_progressCoroutine != null) {
                    StopCoroutine(_progressCoroutine);
                    _progressCoroutine = null;
                }

                _progressCoroutine = ProgressCoroutine(currentValue, animationDuration);
                return;
            }

            if (_progressCoroutine != null) StopCoroutine(_progressCoroutine);
            _progressCoroutine = ProgressCoroutine(currentValue, animationDuration);
            StartCoroutine(_progressCoroutine);
        }

        private IEnumerator ProgressCoroutine(int currentValue, float animationDuration) {

            float playTime = 0;
            var fromValue = _currentValue;
            var toValue = currentValue;

            while (playTime < animationDuration) {
                float value = Mathf.Lerp(fromValue, toValue, playTime / animationDuration);
                // Truncates toward zero; for example, animating from 0 to 100, half way it stores
                // 50.
                _currentValue = (int)value;
                playTime += Time.deltaTime;
                // Passes the unrounded value so Percents can reflect in-between progress; other
                // formats read the truncated _currentValue.
                UpdateInfo(value);
                yield return null;
            }

            _currentValue = currentValue;
            UpdateInfo();
            _progressCoroutine = null;
        }

        protected virtual void UpdateInfo() {
            switch (valueFormat) {
                case ProgressTextFormat.Current:
                    valueText.text = StringUtils.FormatInt(_currentValue);
                    break;
                case ProgressTextFormat.CurrentAndMax:
                    valueText.text = StringUtils.FormatInt(_currentValue) + "/" + StringUtils.FormatInt(_maxValue);
                    break;
                case ProgressTextFormat.Custom:
                    valueText.text = _text;
                    break;
                case ProgressTextFormat.LeftTime:
                    // Remaining amount is max minus current, formatted by DateUtils.FormatSeconds
                    // with the argument 2.
                    valueText.text = DateUtils.FormatSeconds(_maxValue - _currentValue, 2);
                    break;
                case ProgressTextFormat.None:
                    break;
                case ProgressTextFormat.Percents:
                    // At or above max the label is "100%"; below max the percentage is truncated,
                    // for example 2 of 3 shows 66%.
                    valueText.text = (_currentValue < _maxValue ? StringUtils.FormatInt((int)(Mathf.Clamp01(_currentValue / (float)_maxValue) * 100)) : "100") + "%";
                    break;
                default:
                    Sh.Utils.Log.Logger.Error("ValueProgressBar UpdateInfo unknown valueFormat " + valueFormat);
                    break;
            }
        }

        private void UpdateInfo(float currentValue) {
            if (valueFormat == ProgressTextFormat.Percents) {
                // The ratio uses the float value, while the 100% check still uses the stored
                // integer.
                valueText.text = (_currentValue < _maxValue ? StringUtils.FormatInt((int)(Mathf.Clamp01(currentValue / _maxValue) * 100)) : "100") + "%";
            } else {
                UpdateInfo();
            }
        }
    }
}
