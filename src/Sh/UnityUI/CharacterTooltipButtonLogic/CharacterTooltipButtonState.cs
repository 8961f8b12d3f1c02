/*
 * A tooltip button is enabled, grayed out or hidden; the default value 0 is Enabled.
 */
namespace Sh.UnityUI.CharacterTooltipButtonLogic
{
    public enum CharacterTooltipButtonState
    {
        Enabled,
        GrayedOut,
        Hidden
    }
}
