/*
 * Shows a price as a resource icon plus a formatted number, or the localized free-price text for
 * zero. The text is tinted with _notEnoughColor when the resources context cannot cover the
 * amount, and otherwise with a per-resource color from _resourceColors or _defaultColor. The text
 * rect can also be widened to fit its text. The shorter Init overloads route to the main Init
 * using LocationResourcesContext.Instance.
 */
using System;
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {
    public class PriceView : MonoBehaviour {
        [SerializeField] private Palette.Text _notEnoughColor;
        [SerializeField] private ResourceColor[] _resourceColors;
        [SerializeField] private Image _icon;
        [SerializeField] private Text _valueText;
        [SerializeField] private GameObject _iconContainer;
        [SerializeField] private Palette.Text _defaultColor = Palette.Text.Common;

        /// <summary>
        /// Inspector-set color override for one resource type's price text.
        /// </summary>
        [Serializable]
        public struct ResourceColor {
            public ResourceType _type;
            public Color _color;
        }

        public void Init(ResourceType type, int value, bool checkHasEnough = true, bool showFreePrice = true, bool usePriceSizeHack = true) {
            Init(LocationResourcesContext.Instance, type, value, checkHasEnough, showFreePrice, usePriceSizeHack);
        }

        public static float GetIconScale(ResourceType resourceType)
		{
            // Diamond icons are drawn at 0.75 scale; every other type uses 1.
            return resourceType == ResourceType.DIAMOND ? 0.75f : 1;
		}

        public void Init(ILocationResourcesContext resourcesContext, ResourceType type, int value, bool checkHasEnough = true, bool showFreePrice = true, bool usePriceSizeHack = true) {
            // Zero shows the free text only when showFreePrice is set; otherwise zero is shown as
            // a number next to the icon.
            if (showFreePrice == true && value == 0) {
                SetIconActive(false);
                _valueText.text = Localization.Get("LID.FreePrice");
            } else {
                SetIconActive(true);
                _icon.sprite = Main.Instance.SpriteStorages.ResourceIcons.GetGameResourceSprite(type);
                _valueText.text = StringUtils.FormatInt(value);
            }
            // When checkHasEnough is false the text keeps whatever color it had before.
            if (checkHasEnough == true) _valueText.color = resourcesContext.HasEnoughResource(type, value) == false ? Palette.GetColor(_notEnoughColor) : GetResourceColor(type);
            if (usePriceSizeHack == true) {
                // Hack for size
                var rect = _valueText.GetComponent<RectTransform>();
                // Width becomes the text's preferred width plus 10, and the height is left
                // unchanged.
                rect.sizeDelta = new Vector2(_valueText.preferredWidth + 10, rect.sizeDelta.y);
            }
        }

        public void Init(ResourceType type, int value, Color color) {
            // Passes checkHasEnough as false so the explicit color is not overwritten; the
            // free-price and size behaviour keep their defaults.
            Init(type, value, false);
            _valueText.color = color;
        }

        public void InitWithoutHacks(ResourceType type, int value) {
            // Sets the icon and number only, with no free-price text, color or width change.
            InitWithString(type, StringUtils.FormatInt(value));
        }

        public void InitWithString(ResourceType type, string value) {
            SetIconActive(true);
            _icon.sprite = Main.Instance.SpriteStorages.ResourceIcons.GetGameResourceSprite(type);
            _valueText.text = value;
        }

        private void SetIconActive(bool active) {
            // Prefers toggling the container so anything grouped with the icon hides with it.
            if (_iconContainer != null) {
                _iconContainer.SetActive(active);
            } else {
                _icon.gameObject.SetActive(active);
            }
        }

        public int GetRealWidth()
        {
            // Icon width plus text preferred width, each truncated to int, with no spacing added.
            return (int)_icon.rectTransform.sizeDelta.x + (int)_valueText.preferredWidth;
		}

        private Color GetResourceColor(ResourceType type) {
            Color result = Palette.GetColor(_defaultColor);
            // The first entry with a matching type wins; with no match the default palette color
            // is used.
            for (int i = 0; i < _resourceColors.Length; i++) {
                var color = _resourceColors[i];
                if (color._type == type) {
                    result = color._color;
                    break;
                }
            }
            return result;
        }
    }
}
