using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// A one-text hint with an arrow on the side that points at what it explains. Arrows up or
    /// down keep it on screen by sliding sideways, arrows left or right by sliding up and down.
    /// </summary>
    public class SimpleTooltip : BaseTooltip
    {
        public enum ArrowPointing
        {
            Up,
            Down,
            Left,
            Right,
        }

        [SerializeField] private Text _text;
        [SerializeField] private RectTransform _customContentHolder;
        [SerializeField] private GameObject _arrowUp;
        [SerializeField] private GameObject _arrowDown;
        [SerializeField] private GameObject _arrowLeft;
        [SerializeField] private GameObject _arrowRight;

        /// <summary>
        /// The text must already be localized.
        /// </summary>
        public SimpleTooltip Init(string text, ArrowPointing arrow)
        {
            Init(arrow);
            SetText(text);
            return this;
        }

        public SimpleTooltip Init(ArrowPointing arrow)
        {
            _arrowUp.SetActive(arrow == ArrowPointing.Up);
            _arrowDown.SetActive(arrow == ArrowPointing.Down);
            _arrowLeft.SetActive(arrow == ArrowPointing.Left);
            _arrowRight.SetActive(arrow == ArrowPointing.Right);
            SetAlignment(arrow == ArrowPointing.Up || arrow == ArrowPointing.Down ? TooltipAlignment.Horizontal : TooltipAlignment.Vertical);
            return this;
        }

        public void SetText(string text)
        {
            _text.text = text;
        }

        /// <summary>
        /// Puts a copy of the prefab into the tooltip, with or without the text beside it.
        /// </summary>
        public T SetCustomContent<T>(T prefab, bool showText) where T : Component
        {
            _text.gameObject.SetActive(showText);
            return Instantiate(prefab, _customContentHolder != null ? _customContentHolder : Content, false);
        }

        /// <summary>
        /// Moves the content (not the arrow) along the axis, e.g. to keep it clear of a panel edge.
        /// </summary>
        public void SetContentOffset(RectTransform.Axis axis, float offset)
        {
            Vector2 position = Content.anchoredPosition;
            if (axis == RectTransform.Axis.Horizontal)
            {
                position.x += offset;
            }
            else
            {
                position.y += offset;
            }
            Content.anchoredPosition = position;
        }
    }
}
