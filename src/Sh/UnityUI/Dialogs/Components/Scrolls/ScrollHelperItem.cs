using UnityEngine;

namespace Sh.UnityUI.Dialogs.Components.Scrolls
{
    /// <summary>
    /// The hint shown over a scroll list that there is more to scroll to; its prefab holds its look.
    /// </summary>
    public class ScrollHelperItem : MonoBehaviour
    {
    }
}
