using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// Common base of screens, dialogs and tooltips: any of them can own a tooltip, which is placed
    /// under the owner's transform.
    /// </summary>
    public class GuiBase : MonoBehaviour
    {
    }
}
