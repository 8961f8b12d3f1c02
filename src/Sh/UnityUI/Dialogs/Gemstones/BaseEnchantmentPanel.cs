using Sh.Rooms.Gemstomes;
using Sh.UnityUI.Dialogs.Tourney;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Gemstones
{
    /// <summary>
    /// One panel of the gemstones room dialog; the dialog activates it, then calls Init.
    /// </summary>
    public abstract class BaseEnchantmentPanel : MonoBehaviour
    {
        internal abstract EnchantmentPanelType Type { get; }

        internal abstract void Init(GemstonesRoom gemstonesRoom);

        public abstract bool HasInfoAndBackButton();

        public abstract void PrepareInfoTooltip(SimpleTooltipWithHeaderLeftAligned tooltip);
    }
}
