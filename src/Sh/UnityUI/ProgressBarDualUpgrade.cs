/*
 * Adds a bonus label showing the gain from the first to the second value with a plus sign, for
 * example 3 and 5 give "+2".
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {
    public class ProgressBarDualUpgrade : ProgressBarDual {
        [SerializeField] private Text bonusText;

        public override void SetProgress(int firstValue, int secondValue) {
            base.SetProgress(firstValue, secondValue);
            if (bonusText != null) {
                bonusText.text = "+" + StringUtils.FormatInt(secondValue - firstValue);
            }
        }
    }
}
