/*
 * Animates a stacked bar in two parts, with a total label and a percent label. SetValues draws the
 * final state at once. SetProgressAnimated runs ProgressCoroutine, which grows both bars and both
 * labels from zero over a set duration; if the object is inactive, the coroutine is only stored
 * and OnEnable starts it later. Bar widths are GetProgress fractions that UpdateProgress scales
 * into the range from _minProgress to 1 and writes as anchorMax.x. SetColors reads the stored
 * values, so it belongs after one of the two setters.
 */
using System.Collections;
using Sh.Session;
using static Sh.Statistics;
using Sh.UnityUI.BattleStatistic;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.BattleStatistic
{
    public class BattleStatisticProgressBar : MonoBehaviour
    {
        [SerializeField] private Image _firstProgressBar;
        [SerializeField] private Image _secondProgressBar;
        [SerializeField] private Text _value;
        [SerializeField] private Text _percentValue;
        [SerializeField] private Image _mainIcon;
        [SerializeField] private Image _secondIcon;
        [SerializeField] private GameObject _secondIconContainer;

        /// <summary>
        /// Default animation length in seconds.
        /// </summary>
        protected const float AnimationDuration = 1.5f;
        private IEnumerator _progressCoroutine;
        /// <summary>
        /// Share of the bar width that counts as empty; UpdateProgress maps a progress of 0 to this
        /// value and 1 to 1.
        /// </summary>
        private float _minProgress = .0f;
        protected int _maxValue = 0;
        private int _firstCurrentValue;
        private int _secondCurrentValue;
        private int _currentPercentValue;

        /// <summary>
        /// Starts an animation that was queued while the object was inactive, because a coroutine
        /// cannot be started on an inactive object.
        /// </summary>
        private void OnEnable()
        {
            if (_progressCoroutine != null)
                StartCoroutine(_progressCoroutine);
        }

        internal void SetValues(int firstValue, int secondValue, int percentValue, int totalValue)
        {
            if (_progressCoroutine != null)
            {
                StopCoroutine(_progressCoroutine);
                _progressCoroutine = null;
            }
            
            _maxValue = totalValue;
            _firstCurrentValue = firstValue;
            _secondCurrentValue = secondValue;
            _currentPercentValue = percentValue;
            // Here UpdateProgress gets the total as a fraction from 0 to 1, so the value label is
            // written again below with the raw sum.
            UpdateProgress();
            _value.text = StringUtils.FormatInt(firstValue + secondValue);
            _percentValue.text = $"{percentValue}%";
            
            if (_secondIcon == null)
                return;

            // The second icon shows only when the second value is positive; when a container is
            // assigned, the container is toggled instead of the icon.
            if (_secondIconContainer != null)
                _secondIconContainer.SetActive(secondValue > 0);
            else
                _secondIcon.gameObject.SetActive(secondValue > 0);
        }

        internal void SetProgressAnimated(int firstValue, int secondValue, int percentValue, int totalValue, float animationDuration = AnimationDuration)
        {
            _maxValue = totalValue;
            // Inactive objects cannot run coroutines, so the values are stored, the bars collapse
            // to zero width, and the coroutine is kept for OnEnable.
            if (!gameObject.activeInHierarchy)
            {
                _firstCurrentValue = firstValue;
                _secondCurrentValue = secondValue;
                _currentPercentValue = percentValue;
                UpdateProgress(0f, 0f, 0f, 0f);
                // anchorMax.x is forced to 0 because UpdateProgress with zeros would leave the
                // bars at _minProgress.
                _firstProgressBar.rectTransform.anchorMax = new Vector2(0, 1);
                _secondProgressBar.rectTransform.anchorMax = new Vector2(0, 1);
                if (_progressCoroutine != null)
                {
                    StopCoroutine(_progressCoroutine);
                    _progressCoroutine = null;
                }
                
                _progressCoroutine = ProgressCoroutine(animationDuration);
                return;
            }

            _firstCurrentValue = firstValue;
            _secondCurrentValue = secondValue;
            _currentPercentValue = percentValue;
            if(_progressCoroutine != null)
                StopCoroutine(_progressCoroutine);
            _progressCoroutine = ProgressCoroutine(animationDuration);
            StartCoroutine(_progressCoroutine);
        }

        internal void SetColors(Color firstColor, Color secondColor, Color percentColor)
        {
            var color = _value.color;
            
            // Colors and the value label drop to 40% alpha when both values are zero, and are
            // fully opaque otherwise.
            float alpha = _firstCurrentValue + _secondCurrentValue > 0 ? 1f : .4f;
            firstColor.a = alpha;
            secondColor.a = alpha;
            percentColor.a = alpha;
            color.a = alpha;
            
            _value.color = color;
            _firstProgressBar.color = firstColor;
            _mainIcon.color = firstColor;
            _percentValue.color = percentColor;
            _secondProgressBar.color = secondColor;

            if (_secondIcon != null)
                _secondIcon.color = secondColor;
        }

        private IEnumerator InitMinProgressCoroutine()
        {
            // Waits one frame so the layout has sized the rects before they are read.
            yield return null;

            var rectTransformBack = GetComponent<RectTransform>();
            var rectTransformProgress = _firstProgressBar.GetComponent<RectTransform>();

            if (rectTransformBack.rect.width - rectTransformBack.sizeDelta.x < 0.000001f)
            {
                _minProgress = 0;
            }
            else
            {
                // Example: a background 200 wide and a progress bar with a sizeDelta.x of -20 give
                // 1 - 200/220, about 0.09.
                _minProgress = 1- rectTransformBack.rect.width / (rectTransformBack.rect.width - rectTransformProgress.sizeDelta.x);
            }

            UpdateProgress();
        }

        private IEnumerator ProgressCoroutine(float animationDuration)
        {
            float toFirstProgress = GetProgress(_maxValue, _firstCurrentValue);
            float toSecondProgress = GetProgress(_maxValue, _secondCurrentValue);

            float playTime = 0;

            while (playTime < animationDuration)
            {
                // value is the share of time elapsed: with a 1.5 s duration, at 0.75 s the bars
                // sit at half their targets and the labels at half the percent and half the sum.
                float value = playTime / animationDuration;

                float first = Mathf.Lerp(0, toFirstProgress, value);
                float second = Mathf.Lerp(0, toSecondProgress, value);
                float percent = Mathf.Lerp(0, _currentPercentValue, value);
                float total = Mathf.Lerp(0, _firstCurrentValue + _secondCurrentValue, value);
                UpdateProgress(first, second, percent, total);

                playTime += Time.deltaTime;

                yield return null;
            }

            // Snaps to the exact targets, because the loop ends before value reaches 1; clearing
            // the field keeps OnEnable from starting the finished coroutine again.
            UpdateProgress(toFirstProgress, toSecondProgress, _currentPercentValue, _firstCurrentValue + _secondCurrentValue);
            _progressCoroutine = null;
        }

        private float GetProgress(int maxValue, int currentValue)
        {
            // Returns 0 for an empty maximum or value and caps at 1: with a maximum of 200, a
            // value of 50 gives 0.25 and 300 gives 1.
            if (maxValue == 0 || currentValue == 0)
            {
                return 0f;
            }

            if (currentValue >= maxValue)
            {
                return 1f;
            }
            return (float)currentValue / maxValue;
        }

        private void UpdateProgress()
        {
            UpdateProgress(GetProgress(_maxValue, _firstCurrentValue),
                GetProgress(_maxValue, _secondCurrentValue), _currentPercentValue,
                GetProgress(_maxValue, _firstCurrentValue + _secondCurrentValue));
        }

        private void UpdateProgress(float firstProgeress, float secondProgress, float percentValue, float total)
        {
            
            // Example: with _minProgress at 0.1, a progress of 0.5 becomes 0.55.
            firstProgeress = _minProgress + firstProgeress * (1 - _minProgress);
            secondProgress = _minProgress + secondProgress * (1 - _minProgress);
            
            if (_firstProgressBar != null)
                _firstProgressBar.rectTransform.anchorMax = new Vector2(firstProgeress, 1);
            
            if (_secondProgressBar != null)
                _secondProgressBar.rectTransform.anchorMax = new Vector2(firstProgeress + secondProgress, 1);

            // Both labels cut the float down to an int, so during the animation they count up in
            // whole steps.
            _value.text = StringUtils.FormatInt((int)total);
            _percentValue.text = StringUtils.FormatInt((int)percentValue) + "%";
        }
    }
}
