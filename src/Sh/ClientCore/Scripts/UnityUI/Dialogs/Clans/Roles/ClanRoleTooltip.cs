using Sh.Clans;
using Sh.UnityUI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.ClientCore.Scripts.UnityUI.Dialogs.Clans.Roles
{
    /// <summary>
    /// One clan rank: its name, a field for a new alias (as long as the clan settings allow) and a
    /// reset to the default name when the rank has an alias.
    /// </summary>
    public class ClanRoleTooltip : BaseTooltip
    {
        [SerializeField]
        private Text _nameLabel;

        [SerializeField]
        private InputField _aliasInput;

        [SerializeField]
        private GameObject _resetButton;

        private IClanRole _role;

        public void Init(IClanRole role)
        {
            _role = role;
            _nameLabel.text = role.LocalizedName;
            _aliasInput.characterLimit = DataHelper.Clans.RoleAliasLengthLimits.Max;
            _aliasInput.text = role.HasAlias ? role.LocalizedName : string.Empty;
            _resetButton.SetActive(role.HasAlias);
        }

        public void OnRenameClick()
        {
            var alias = _aliasInput.text.Trim();
            var limits = DataHelper.Clans.RoleAliasLengthLimits;
            if (alias.Length < limits.Min || alias.Length > limits.Max)
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Clans.Roles.WrongAliasLength"), Color.red);
                return;
            }

            Hide();
            Main.Instance.Session.ClanManager.TrySendNewRoleAlias(alias, _role);
        }

        public void OnResetClick()
        {
            Hide();
            Main.Instance.Session.ClanManager.TryResetClanRoleAlias(_role);
        }
    }
}
