using System.Linq;
using Sh.Clans;
using Sh.UI;
using Sh.UnityUI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.ClientCore.Scripts.UnityUI.Dialogs.Clans.Roles
{
    /// <summary>
    /// The ranks of a clan with their names (the clan's alias where it set one); a click on a rank
    /// opens its tooltip, where the alias is changed or reset. The list follows the clan's data
    /// when it comes again.
    /// </summary>
    public class ClanRolesDialog : BaseDialog
    {
        [SerializeField]
        private RectTransform _rolesHolder;

        [SerializeField]
        private Button _rolePrefab;

        private IClanData _clanData;
        private ClanEventsDispatcher _dispatcher;

        public void Init(IClanData clanData, ClanEventsDispatcher dispatcher)
        {
            _clanData = clanData;
            _dispatcher = dispatcher;
            _dispatcher.ClanDataChanged += OnClanDataChanged;
            Refresh();
        }

        private void OnClanDataChanged(IClanDataFull clan)
        {
            if (clan.Id != _clanData.Id)
            {
                return;
            }

            _clanData = clan;
            Refresh();
        }

        private void Refresh()
        {
            var roles = _clanData.ConvertToFullInfo().Roles.ToList();
            _rolesHolder.EnsureChildrenCount(_rolePrefab, roles.Count);
            for (var i = 0; i < roles.Count; i++)
            {
                var role = roles[i];
                var button = _rolesHolder.GetChild(i).GetComponent<Button>();
                button.GetComponentInChildren<Text>().text = role.LocalizedName;
                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(() => OnRoleClick(role, button.transform.position));
            }
        }

        private void OnRoleClick(IClanRole role, Vector3 position)
        {
            var tooltip = Main.Instance.GuiManager.ShowTooltip<ClanRoleTooltip>(this, position);
            tooltip.Init(role);
        }

        protected void OnDestroy()
        {
            if (_dispatcher != null)
            {
                _dispatcher.ClanDataChanged -= OnClanDataChanged;
            }
        }
    }
}
