/*
 * A page tab that, on top of the base switching, turns an outline on or off and recolors the
 * inherited icon from palette entries for the active or inactive state.
 */
using Sh.Checkers;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {

    public class UnitInventoryTab : PageControlTab {

        [SerializeField]
        private Image _activeOutline;

        [SerializeField]
        Palette.Elements _activeIcon;

        [SerializeField]
        Palette.Elements _inactiveIcon;

        public override void SwitchActive( bool active ) {
            base.SwitchActive( active );
            _activeOutline.enabled = active;
            icon.color = Palette.GetColor( active ? _activeIcon : _inactiveIcon );
        }
    }
}
