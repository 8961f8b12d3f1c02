using UnityEngine;
using UnityEngine.UI;
using Sh.Rooms;

namespace Sh.UnityUI.Craft
{
    /// <summary>
    /// The workshop's info hint: the header of the craft rules the workshop works by now.
    /// </summary>
    public class CraftInfoTooltip : BaseTooltip
    {
        [SerializeField] private Text _header;

        public void Init(WorkshopRoomStateHolder workshop)
        {
            _header.text = workshop.ActiveCraftRules != null ? Localization.Get(workshop.ActiveCraftRules.WorkshopHeader) : string.Empty;
        }
    }
}
