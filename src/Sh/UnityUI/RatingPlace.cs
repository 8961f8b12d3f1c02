/*
 * Shows a rating place as its number, or as ">N" past the rating length N, and tints the badge and
 * text by whether the place is among the first three.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class RatingPlace : MonoBehaviour
    {
        [SerializeField]
        private Image _placeImage;
        [SerializeField]
        private Text _placeText;
        [SerializeField]
        private Palette.Elements[] _placesColors;
        [SerializeField]
        private Palette.Text _commonTextColor;
        [SerializeField]
        private Palette.Text _prizeTextColor;
        private int _place;

        public void Init(int place, bool compare = false)
        {
            _place = place;
            SetText(compare);
            // Places 1 to 3 are prize places. For example, place 2 uses _placesColors[2] and the
            // prize text color, while place 0 or 7 uses _placesColors[0] and the common text
            // color.
            SetColor(place > 0 && place <= 3);
        }

        private void SetText(bool compare)
        {
            // compare forces the ">N" form. Otherwise, with a rating length of 100, place 150
            // shows ">100" and place 42 shows "42".
            bool greaterThanRating = (compare || _place > DataHelper.GetRatingLength());
            _placeText.text = (greaterThanRating ? string.Format(">{0}", DataHelper.GetRatingLength()) : _place.ToString());
        }

        private void SetColor(bool prizePlace)
        {
            _placeImage.color = Palette.GetColor(prizePlace ? _placesColors[Mathf.Clamp(_place, 0, 3)] : _placesColors[0]);
            _placeText.color = Palette.GetColor(prizePlace ? _prizeTextColor : _commonTextColor);
        }
    }
}
