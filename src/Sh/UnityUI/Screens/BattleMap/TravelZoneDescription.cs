/*
 * Shows one zone description row: an icon picked by the row type and sized to its sprite, plus a
 * text. The NOTHING type hides the icon.
 */
using Sh.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Screens.BattleMap {
    public class TravelZoneDescription : MonoBehaviour {

        public enum ZoneDescriptionType {
            LOCKED,
            PVE_POINTS,
            PVP_POINTS,
            INVASIONS,
            NOTHING,
            CRUSADE
        }

        [SerializeField]
        private Image _icon;

        [SerializeField]
        private Text _text;

        [SerializeField]
        private SpriteStorage _icons;

        /// <summary>
        /// This is the font size that TravelZoneViewBuilder places in the size tag around each
        /// row's number.
        /// </summary>
        [SerializeField]
        private int _digitsFontSize;

        public int DigitsFontSize
        {
            get { return _digitsFontSize; }
        }

        public void Init(ZoneDescriptionType type, string descriptions) {
            if(type == ZoneDescriptionType.NOTHING) {
                this._icon.gameObject.SetActive(false);
            }
            else {
                // The sprite key is the enum member's name, for example "PVP_POINTS".
                this._icon.sprite = this._icons.GetSprite(type.ToString());
                this._icon.SetNativeSize();
            }

            this._text.text = descriptions;
        }
    }
}
