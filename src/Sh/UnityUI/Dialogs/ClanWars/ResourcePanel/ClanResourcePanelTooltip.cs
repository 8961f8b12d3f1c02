/*
 * Shows a progress bar of collected against required resources. The value is clamped to
 * 0..maximum, the bar switches to the full sprite once the maximum is reached, and the fill width
 * is set through its anchor.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.ClanWars.ResourcePanel
{
    public class ClanResourcePanelTooltip : BaseTooltip
    {
        [SerializeField] private RectTransform _progressBarFill;
        [SerializeField] private Image _progressBarFillImage;
        [SerializeField] private Sprite _defaultProgressBarSprite;
        [SerializeField] private Sprite _fullProgressBarSprite;
        [SerializeField] private Text _progressBarText;

        public void Init(int collectedValue, int maximumValue)
        {
            collectedValue = Mathf.Max(0, Mathf.Min(maximumValue, collectedValue));

            _progressBarFillImage.sprite = collectedValue < maximumValue ? _defaultProgressBarSprite : _fullProgressBarSprite;
            _progressBarText.text = StringUtils.FormatInt(collectedValue) + " / " + StringUtils.FormatInt(maximumValue);

            // The float divisor avoids integer division and Max(1) avoids dividing by zero: 30 of
            // 120 fills 0.25, and a maximum of 0 gives 0.
            float progress = collectedValue / Mathf.Max(1, (float) maximumValue);
            _progressBarFill.anchorMax = new Vector2(progress, 1);
            _progressBarFill.offsetMax = Vector2.zero;
        }
    }
}
