using Sh.UI;
using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// The border drawn around a received reward tile's background; it covers its parent fully.
    /// </summary>
    public class ReceivedSlotBackgroundBorder : MonoBehaviour
    {
        public void Refresh()
        {
            ((RectTransform)transform).SetAnchorsToFullRect();
        }
    }
}
