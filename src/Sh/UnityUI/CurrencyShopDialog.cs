using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// Opened when a commander path's currency is short: names the currency its shop sells.
    /// </summary>
    public class CurrencyShopDialog : BaseDialog
    {
        [SerializeField] private Text _title;

        public void Init(int commanderPathId)
        {
            var commanderPath = Main.Instance.Session.CommanderPaths.GetCommanderPath(commanderPathId);
            var description = commanderPath != null && commanderPath.ShopSettings != null
                ? DataHelper.GetResourceDescription(commanderPath.ShopSettings.ShopResourceType)
                : null;
            _title.text = description != null ? Localization.Get(description.Name) : string.Empty;
        }
    }
}
