/*
 * Drives two overlaid bars that share one maximum: the first shows the current value and the
 * second a different value. The label shows just the first value when the two differ, and
 * "first/max" when they are equal. Init sets the maximum and the icon. SetProgress also swaps the
 * first bar's sprite to a cut variant while the second bar is visible behind it.
 */
using Sh.UnityUI.ProgressBars;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {
    public class ProgressBarDual : MonoBehaviour {
        [SerializeField] private BaseProgressBar progressFirst;
        [SerializeField] private Text text;
        [SerializeField] private Image icon;
        [SerializeField] private BaseProgressBar progressSecond;
        [SerializeField] private SpriteStorage icons;
        [SerializeField] private Sprite progressScale;
        [SerializeField] private Sprite progressScaleCut;

        private int maxValue;

        public void Init(int maxValue, string spriteName = null) {
            this.maxValue = maxValue;

            if (icon == null) return;
            // The sprite is replaced only when the name resolves, so an unknown name keeps the
            // previous sprite.
            if (spriteName != null && icons.GetSprite(spriteName) != null) {
                icon.sprite = icons.GetSprite(spriteName);
            }
        }

        public void Init(int maxValue, Sprite sprite) {
            this.maxValue = maxValue;

            if (icon == null) return;
            icon.sprite = sprite;
        }


        public virtual void SetProgress(int firstValue, int secondValue) {
            float first = firstValue;
            float second = secondValue;
            // Keeps the first bar at least 1/33 of max so it stays visible. For example, with max
            // 330 the minimum is 10; first 4 becomes 10, and a second value of 6 is scaled to 10 /
            // 4 × 6 = 15, keeping the ratio between the bars. Max(1, ...) avoids dividing by zero
            // when the first value is 0.
            float minValue = maxValue / 33f;
            if (firstValue < minValue) {
                first = minValue;
            }
            if (firstValue < minValue && secondValue < first) {
                second = minValue / Mathf.Max(1, firstValue) * secondValue;
            }
            progressFirst.SetProgress(maxValue, Mathf.RoundToInt(first));
            // Equal values are treated as a single bar, so the second bar mirrors the first and
            // the label switches to value/max.
            var hasSecond = progressSecond != null && firstValue != secondValue;
            if (hasSecond) {
                progressSecond.SetProgress(maxValue, Mathf.RoundToInt(second));
                this.text.text = StringUtils.FormatInt(firstValue);
            } else {
                if (progressSecond != null) {
                    progressSecond.SetProgress(maxValue, Mathf.RoundToInt(first));
                }
                this.text.text = string.Format("{0}/{1}", StringUtils.FormatInt(firstValue), maxValue);
            }

            // The cut sprite is used while the second bar shows and the first fills at most 98%;
            // closer to full, the plain sprite is used.
            if (hasSecond && firstValue / (float)maxValue <= 0.98f) {
                progressFirst.SetSprite(progressScaleCut);
            } else {
                progressFirst.SetSprite(progressScale);
            }
        }

        public void SetValue(string value) {
            text.text = value;
        }
    }
}
