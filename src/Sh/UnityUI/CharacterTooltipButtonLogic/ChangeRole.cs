/*
 * Tooltip button that promotes or demotes a clan member, depending on the flag given at
 * construction. Both GetState and a click build a fresh role-change operation from the clan
 * manager and ask whether it can be performed. In GetState, the answer decides whether the button
 * is enabled, grayed out or hidden. On click, it decides whether the change runs or an error
 * message is shown. Handing over the head role needs confirmation first.
 */
using Sh.Clans;
using Sh.UI;
using Sh.Utils.Log;
using Log = Sh.Utils.Log;

namespace Sh.UnityUI.CharacterTooltipButtonLogic
{
    public class ChangeRole : ICharacterTooltipButtonLogic
    {
        private readonly ITooltipCharacterInfo _character;
        private readonly bool _promote;

        public ChangeRole(ITooltipCharacterInfo character, bool promote)
        {
            _character = character;
            _promote = promote;
        }

        /// <summary>
        /// Maps the operation check to a button state. No operation or missing rights hides the
        /// button, while a full role or an existing substitution keeps it visible but grayed out.
        /// </summary>
        public CharacterTooltipButtonState GetState()
        {
            var operation = CreateOperation();
            if (operation == null)
            {
                return CharacterTooltipButtonState.Hidden;
            }

            var result = operation.CanBePerformed();
            switch (result)
            {
                case ClanChangeRoleOperationResult.Success:
                    return CharacterTooltipButtonState.Enabled;
                case ClanChangeRoleOperationResult.NotEnoughRights:
                    return CharacterTooltipButtonState.Hidden;
                case ClanChangeRoleOperationResult.NotEnoughPlace:
                    return CharacterTooltipButtonState.GrayedOut;
                case ClanChangeRoleOperationResult.SubstitutionAlreadyExists:
                    return CharacterTooltipButtonState.GrayedOut;
                default:
                    Log.Logger.Error($"{nameof(ChangeRole)}.{nameof(GetState)} unknown operation result {result}");
                    return CharacterTooltipButtonState.Hidden;
            }
        }

        /// <summary>
        /// Returns null when the player has no clan or the character is not in the player's clan,
        /// so the button is offered only for fellow members.
        /// </summary>
        private IClanChangeRoleOperation CreateOperation()
        {
            var clanManager = Main.Instance.Session.ClanManager;

            if (!clanManager.IsPlayerInClan())
            {
                return null;
            }

            if (!_character.HasClan() || _character.ClanId != clanManager.GetPlayerClan().Id)
            {
                return null;
            }

            return _promote ? clanManager.CreatePromoteOperation(_character.Id) : clanManager.CreateDemoteOperation(_character.Id);
        }

        public void PerformClick()
        {
            Perform(true);
        }

        /// <summary>
        /// The operation is rebuilt and rechecked on every call, including the confirmed retry, so
        /// a change in the clan while the question is open is taken into account.
        /// </summary>
        private void Perform(bool showConfirm)
        {
            var operation = CreateOperation();
            if (operation == null)
            {
                return;
            }

            switch (operation.CanBePerformed())
            {
                case ClanChangeRoleOperationResult.Success:
                {
                    var newRole = operation.GetNextRole();
                    // Only a change to the head role asks first. Confirming calls Perform(false),
                    // which skips the question and performs the change if the check still
                    // succeeds.
                    if (showConfirm && newRole != null && newRole.Role == ServerInteraction.ClanMemberRole.HEAD)
                    {
                        GuiFactory.ShowQuestion(
                            Localization.Get("LID.Clans.ConfirmChangeHead.Caption"),
                            Localization.Get("LID.Clans.ConfirmChangeHead.Text", _character.Name),
                            Localization.Get("LID.Window.Button.Ok"),
                            Localization.Get("LID.Window.Button.Cancel"), 
                            () => Perform(false));
                    }
                    else
                    {
                        operation.Perform();
                    }

                    break;
                }

                case ClanChangeRoleOperationResult.NotEnoughPlace:
                    Main.Instance.GuiManager.ShowMessage(Localization.Get(
                        "LID.Clans.Error.NotEnoughPlaceToChangeRole"));
                    break;
                case ClanChangeRoleOperationResult.SubstitutionAlreadyExists:
                    // The message names the substitution role's localized name when that role has
                    // an alias.
                    var substitution = Main.Instance.Session.ClanManager
                                           .GetPlayerClanSafe()
                                           .GetRole(ServerInteraction.ClanMemberRole.SUBSTITUTION);
                    if (substitution.HasAlias)
                    {
                        Main.Instance.GuiManager.ShowMessage(Localization.Get(
                            "LID.Clans.Error.SubstitutionAlreadyExists.WithAlias",
                            substitution.LocalizedName));
                    }
                    else
                    {
                        Main.Instance.GuiManager.ShowMessage(Localization.Get(
                            "LID.Clans.Error.SubstitutionAlreadyExists"));
                    }

                    break;
                // GetState hides the button in this case, so a click is not expected to reach
                // here; it is only logged.
                case ClanChangeRoleOperationResult.NotEnoughRights:
                    Log.Logger.Error($"{nameof(ChangeRole)} not enough rights");
                    break;
                default:
                    Log.Logger.Error($"{nameof(ChangeRole)} unexpected result");
                    break;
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
        /// The tooltip is hidden after a click.
        /// </summary>
        public bool ShouldHideOnClick()
        {
            return true;
        }
    }
}
