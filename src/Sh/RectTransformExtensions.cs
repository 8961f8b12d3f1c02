using UnityEngine;
using UnityEngine.UI;

namespace Sh
{
    public static class RectTransformExtensions
    {
        /// <summary>
        /// Lays the rect and its children out at once instead of at the end of the frame.
        /// </summary>
        public static void ForceRebuild(this RectTransform rectTransform)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
        }
    }
}
