using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// Common base of screens, dialogs and tooltips: any of them can own a tooltip, which is placed
    /// under the owner's transform.
    /// </summary>
    public class GuiBase : MonoBehaviour
    {
        /// <summary>
        /// Hides the tooltips open over this owner (they are its children).
        /// </summary>
        protected void HideTooltip()
        {
            foreach (BaseTooltip tooltip in GetComponentsInChildren<BaseTooltip>())
            {
                tooltip.Hide();
            }
        }
    }
}
