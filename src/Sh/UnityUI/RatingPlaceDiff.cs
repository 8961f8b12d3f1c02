/*
 * Shows a rating change as an up or down arrow beside its absolute value, or as "=" with no arrow
 * when the change is zero.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class RatingPlaceDiff : MonoBehaviour
    {
        [SerializeField]
        private VerticalLayoutGroup _layout;
        [SerializeField]
        private Image _diffArrow;
        [SerializeField]
        private Text _diffText;
        [SerializeField]
        private SpriteStorage _spriteStorage;

        public void Init(int diff)
        {
            // Every branch sets arrow visibility, text and bottom padding, so a reused instance
            // keeps nothing from its previous value.
            if (diff == 0)
            {
                _diffArrow.gameObject.SetActive(false);
                _diffText.text = "=";
                _layout.padding.bottom = 0;
            }
            else
            {
                // A rise puts the up arrow before the number with bottom padding -10. A fall such
                // as -3 puts the down arrow after the text "3" with padding 10.
                if (diff > 0)
                {
                    _diffArrow.gameObject.SetActive(true);
                    _diffArrow.sprite = _spriteStorage.GetSprite("up");
                    _diffArrow.transform.SetAsFirstSibling();
                    _diffText.text = diff.ToString();
                    _layout.padding.bottom = -10;
                }
                else
                {
                    _diffArrow.gameObject.SetActive(true);
                    _diffArrow.transform.SetAsLastSibling();
                    _diffArrow.sprite = _spriteStorage.GetSprite("down");
                    _diffText.text = Mathf.Abs(diff).ToString();
                    _layout.padding.bottom = 10;
                }
            }
        }
    }
}
