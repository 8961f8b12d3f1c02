/*
 * One row of the unit parameters tooltip: an icon taken from a sprite storage by name, and a label
 * with the parameter's localized name and description.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {

    public class UnitParameterTooltipSlot : MonoBehaviour {
        
        [SerializeField]
        private SpriteStorage _parameterSpriteStorage;

        [SerializeField]
        private Image _parameterImage;

        [SerializeField]
        private Text _descriptionLabel;

        public void Init( string parameterSpriteName, string parameterNameLid ) {
            _parameterImage.sprite = _parameterSpriteStorage.GetSprite( parameterSpriteName );
            // Shows the name in the highlight color followed by " - ", then the description in the
            // common color; the description key is the name key plus ".Description".
            _descriptionLabel.text = string.Format( "<color={0}>{1} - </color><color={2}>{3}</color>",
                Palette.HexString( Palette.Text.Highlited ),
                Localization.Get( parameterNameLid ),
                Palette.HexString( Palette.Text.Common ),
                Localization.Get( parameterNameLid + ".Description" )
            );
        }

    }

}
