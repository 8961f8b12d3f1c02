using Sh.ServerInteraction;

namespace Sh.UnityUI.CharacterTooltipButtonLogic
{
    /// <summary>
    /// Tooltip button that visits the character's location (as it was copied, when changes are
    /// known). The player's own location cannot be visited.
    /// </summary>
    public class Visit : ICharacterTooltipButtonLogic
    {
        private readonly ITooltipCharacterInfo _character;

        public Visit(ITooltipCharacterInfo character)
        {
            _character = character;
        }

        public CharacterTooltipButtonState GetState()
        {
            return _character.Id == Game.Id ? CharacterTooltipButtonState.Hidden : CharacterTooltipButtonState.Enabled;
        }

        public void PerformClick()
        {
            Main.Instance.SceneController.ShowLoadingScene();
            if (_character.Changes != null)
            {
                VisitPlayerCommand.SendWithChanges(_character.Id, _character.Changes);
            }
            else
            {
                VisitPlayerCommand.Send(_character.Id);
            }
        }

        public bool AfterDelimiter()
        {
            return true;
        }

        public void Dispose()
        {
        }

        public bool ShouldHideOnClick()
        {
            return true;
        }
    }
}
