/*
 * Toggles a bonus badge between three exclusive layouts: plain text, a countdown timer, or a
 * resource amount with an icon. Each Show method hides all three layouts first, then activates the
 * badge and the chosen layout. Hide clears every layout and deactivates the badge.
 */
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class ShopGoodBonusView : MonoBehaviour
    {
        [SerializeField]
        GameObject _deaultObject;
        [SerializeField]
        Text _deaultText;

        [SerializeField]
        GameObject _timerObject;
        [SerializeField]
        Text _timerTitle;
        [SerializeField]
        Text _timerValue;
        [SerializeField]
        Timer _timer;

        [SerializeField]
        GameObject _priceObject;
        [SerializeField]
        Text _priceTitle;
        [SerializeField]
        Image _priceIcon;
        [SerializeField]
        Text _priceText;
        [SerializeField]
        Text _priceBonusText;

        public void ShowDefaultView(string text, Color color)
        {
            HideAllContent();

            gameObject.SetActive(true);
            _deaultObject.SetActive(true);
            _deaultText.text = text;
        }

        public void ShowTimerView(string timeTitle, int seconds, Color color)
        {
            HideAllContent();

            gameObject.SetActive(true);
            _timerObject.SetActive(true);
            _timerTitle.text = timeTitle;
            // The timer counts down from the given seconds with no completion callback.
            _timer.Init(seconds, null);
        }

        public void ShowPriceView(string title, ResourceType resourceType, int value, string bonusText)
        {
            HideAllContent();

            gameObject.SetActive(true);
            _priceObject.SetActive(true);

            // Title, bonus text and icon are optional; the amount label is required.
            if (_priceTitle != null)
                _priceTitle.text = title;
            if (_priceBonusText != null)
                _priceBonusText.text = bonusText;
            // Positive values get a "+ " prefix, so 150 shows as "+ " followed by the formatted
            // 150. Zero or negative values show without the prefix.
            _priceText.text = (value <= 0 ? string.Empty : "+ ") + StringUtils.FormatInt(value);
            if(_priceIcon)
                _priceIcon.sprite = Main.Instance.SpriteStorages.ResourceIcons.GetGameResourceSprite(resourceType);
        }

        public void Hide()
        {
            HideAllContent();

            gameObject.SetActive(false);
        }

        void HideAllContent()
        {
            _deaultObject.SetActive(false);
            _timerObject.SetActive(false);
            _priceObject.SetActive(false);
        }
    }
}
