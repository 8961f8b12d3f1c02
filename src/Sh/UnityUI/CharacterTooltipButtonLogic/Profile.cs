/*
 * Tooltip button logic that opens a character's profile; it is always enabled and sits before the
 * delimiter.
 */
namespace Sh.UnityUI.CharacterTooltipButtonLogic
{
    /// <summary>
    /// Tooltip button that opens the character's profile; the back action runs when it closes.
    /// </summary>
    public class Profile : ICharacterTooltipButtonLogic
    {
        private readonly ITooltipCharacterInfo _character;
        private readonly System.Action _backAction;

        public Profile(ITooltipCharacterInfo character, System.Action backAction)
        {
            _character = character;
            _backAction = backAction;
        }

        public CharacterTooltipButtonState GetState()
        {
            return CharacterTooltipButtonState.Enabled;
        }

        public void PerformClick()
        {
            // The dialog is opened first, then given the character's id and its copied changes,
            // which may be null.
            var dialog = Main.Instance.GuiManager.ShowDialog<ProfileDialog>();
            dialog.Init(_character.Id, _character.Changes);
            // A null back action registers no close callback.
            if (_backAction != null)
            {
                dialog.AddCloseCallback(_backAction);
            }
        }

        public bool AfterDelimiter()
        {
            return false;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Returns true, so CharacterTooltip hides itself after the profile opens, if the tooltip
        /// is still active.
        /// </summary>
        public bool ShouldHideOnClick()
        {
            return true;
        }
    }
}
