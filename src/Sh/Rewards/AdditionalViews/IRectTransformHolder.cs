/*
 * Exposes a UI element's RectTransform so callers can place it.
 */
using UnityEngine;

namespace Sh.Rewards.AdditionalViews
{
    public interface IRectTransformHolder
    {
        RectTransform GetRectTransform();
    }
}
