/*
 * Wraps a dual progress bar with a capacity text, an icon and a label for capacity readouts. The
 * SetProgress overloads set the bar's maximum before setting its values, and the single-value one
 * also hides the next-capacity text. SetValue(int, int) and SetTextValue only change the bar's
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs
{
    public class CapacityProgressBarPanel : MonoBehaviour
    {
        [SerializeField] private Text _nextCapacity = default;
        [SerializeField] private ProgressBarDual _capacityProgress = default;
        [SerializeField] private GameObject _capacityLayout = default;
        [SerializeField] private Image _icon = default;
        [SerializeField] private Text _capacityLabel = default;

        public void SetNextText(string text)
        {
            _nextCapacity.gameObject.SetActive(true);
            _nextCapacity.text = text;
        }

        public void HideNextText()
        {
            if (_nextCapacity != null)
            {
                _nextCapacity.gameObject.SetActive(false);
            }
        }

        public void SetProgress(int maxCapacity, int firstValue, int secondValue)
        {
            _capacityProgress.Init(maxCapacity);
            _capacityProgress.SetProgress(firstValue, secondValue);
        }
        public void SetProgress(int maxCapacity, int currentValue)
        {
            _capacityProgress.Init(maxCapacity);
            _capacityProgress.SetProgress(currentValue, currentValue);
            HideNextText();
        }

        public void SetValue(int maxCapacity, int currentValue)
        {
            _capacityProgress.SetValue($"{currentValue}/{maxCapacity}");
        }

        public void SetValue(string value)
        {
            // Resets the bar to a maximum of 1 with both values at 0 and hides the next text
            // before writing the custom text.
            SetProgress(1, 0);
            _capacityProgress.SetValue(value);
        }

        public void SetTextValue(string value)
        {
            _capacityProgress.SetValue(value);
        }

        public void SetIcon(Sprite icon, int limit = 0)
        {
            _icon.sprite = icon;
            _icon.SetNativeSize();

            // A positive limit sets the width to the limit and keeps the aspect ratio. For
            // example, a 200x100 native sprite with limit 50 becomes 50x25.
            if (limit > 0)
            {
                var rect = _icon.rectTransform;
                var size = rect.sizeDelta;
                size = new Vector2(limit, size.y / size.x * limit);
                rect.sizeDelta = size;
            }

            var iconSize = _icon.rectTransform.sizeDelta;
            var layoutGroup = _capacityLayout
                .GetComponent<HorizontalLayoutGroup>();
            // A negative left padding of half the icon width (25 in that example) shifts the
            // layout left.
            layoutGroup.padding = new RectOffset(-Mathf.RoundToInt(iconSize.x / 2), 0, 0, 0);
        }

        public void SetLabelLID(string text)
        {
            _capacityLabel.text = Localization.Get(text);
        }

        public void Disable()
        {
            _capacityLayout.SetActive(false);
        }
    }
}
