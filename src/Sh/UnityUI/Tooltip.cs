using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI
{
    /// <summary>
    /// The hint over a resource bar: the resource's name and what it is for.
    /// </summary>
    public class Tooltip : BaseTooltip
    {
        [SerializeField] private Text _caption;
        [SerializeField] private Text _description;

        public void Init(ResourceType type)
        {
            var resourceDescription = DataHelper.GetResourceDescription(type);
            if (resourceDescription == null)
            {
                Logger.Error("Tooltip.Init no description for " + type);
                return;
            }

            _caption.text = Localization.Get(resourceDescription.Name);
            _description.text = Localization.Get(resourceDescription.Description);
        }
    }
}
