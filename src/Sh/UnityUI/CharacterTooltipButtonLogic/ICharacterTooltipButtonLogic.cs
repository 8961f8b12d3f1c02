/*
 * Logic behind one character tooltip button: its state, click, delimiter placement, hide-on-click
 * flag and disposal.
 */
namespace Sh.UnityUI.CharacterTooltipButtonLogic
{
    public interface ICharacterTooltipButtonLogic
    {
        CharacterTooltipButtonState GetState();
        
        void PerformClick();

        bool AfterDelimiter();

        void Dispose();

        bool ShouldHideOnClick();
    }
}
