/*
 * Page tab that, after the base class switches its state, recolors the inherited text with the
 * active or inactive palette color.
 */
namespace Sh.UnityUI.Dialogs.Clans
{
    using UnityEngine;
    using UnityEngine.UI;
    using Text = UnityEngine.UI.Text;

    public class ClanPageControlTab : PageControlTab
    {
        [SerializeField]
        private Palette.Text _activeTextColor;
        [SerializeField]
        private Palette.Text _nonActiveTextColor;

        public override void SwitchActive(bool active)
        {
            base.SwitchActive(active);
            text.color = Palette.GetColor(active ? _activeTextColor : _nonActiveTextColor);
        }
    }
}
