/*
 * Colours a sort button's background and arrow from palette entries, switching between the default
 * and the pressed pair.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Clans
{
    public class SortRatingButton : MonoBehaviour
    {
        /// <summary>
        /// The sort buttons of a members list, in the order they stand in their array.
        /// </summary>
        public enum ButtonsTypes
        {
            Rating,
            Score,
            Donations
        }

        [SerializeField]
        private Image _backImage;
        [SerializeField]
        private Image _arrowImage;
        [SerializeField]
        private global::Palette.Button _defaultColor;
        [SerializeField]
        private global::Palette.Button _pressedColor;
        [SerializeField]
        private global::Palette.Elements _defaultArrowColor;
        [SerializeField]
        private global::Palette.Elements _pressedArrowColor;

        public void SetPressedState(bool pressed)
        {
            // Each call sets both images, so the button never shows a mixed state; pressed picks
            // the pressed colours and anything else the defaults.
            _backImage.color = global::Palette.GetColor(!pressed ? _defaultColor : _pressedColor);
            _arrowImage.color = global::Palette.GetColor(!pressed ? _defaultArrowColor : _pressedArrowColor);
        }
    }
}
