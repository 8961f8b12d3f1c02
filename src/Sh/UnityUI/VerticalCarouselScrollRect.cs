/*
 * Implements CarouselScrollRect's layout hooks for the y axis. Items start at the top of the
 * content, or at the bottom when reversed, and sizes use the grid cell height or each item's
 * preferred height. The edge tests compare the top and bottom bounds. Unlike the horizontal
 * version, GetVector keeps the value's sign, since moving top-anchored content up reveals later
 * items.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    [DisallowMultipleComponent]
    public class VerticalCarouselScrollRect : CarouselScrollRect
    {
        private GridLayoutGroup _grid;

        protected override void Awake()
        {
            base.Awake();
            if (content != null)
            {
                _grid = content.GetComponent<GridLayoutGroup>();
            }
            UpdateContentRectTransform(true);
        }

        protected override bool IsVertical()
        {
            return true;
        }

        protected override float GetSize(RectTransform item)
        {
            // As on the horizontal axis, each size includes one spacing, e.g. a cell height of 150
            // with spacing 10 gives 160.
            float size = GetSpacing();
            if (_grid != null)
            {
                size += _grid.cellSize.y;
            }
            else
            {
                size += LayoutUtility.GetPreferredHeight(item);
            }

            return size;
        }

        protected override float GetDimension(Vector2 vector)
        {
            return vector.y;
        }

        protected override Vector2 GetVector(float value)
        {
            return new Vector2(0, value);
        }

        protected override bool IsNewItemAtStartNeeded(Bounds viewBounds, Bounds contentBounds, bool includeSpacing)
        {
            // The start is the top: this is true when the view's top sits at least one spacing
            // above the first item's padded top edge.
            return viewBounds.max.y - (contentBounds.max.y - padding.top) >= (includeSpacing ? GetSpacing() : 0);
        }

        protected override bool IsDeleteItemAtStartNeeded(Bounds viewBounds, Bounds contentBounds)
        {
            return contentBounds.max.y - viewBounds.max.y > GetSizeStart() * DeleteItemThresholdMultiplier;
        }

        protected override bool IsNewItemAtEndNeeded(Bounds viewBounds, Bounds contentBounds, bool includeSpacing)
        {
            // The same remainder rule as the horizontal version, measured at the bottom edge.
            if (GetVisibleTransformsCount() % GetConstraintCount() != 0)
            {
                return contentBounds.min.y + GetSizeEnd() - viewBounds.min.y >= (includeSpacing ? GetSpacing() : 0);
            }
            else
            {
                return contentBounds.min.y + padding.bottom - viewBounds.min.y >= (includeSpacing ? GetSpacing() : 0);
            }
        }

        protected override bool IsDeleteItemAtEndNeeded(Bounds viewBounds, Bounds contentBounds)
        {
            // Removal at the bottom waits until the content reaches below the view by more than
            // the end item's size scaled by DeleteItemThresholdMultiplier.
            return viewBounds.min.y - contentBounds.min.y > GetSizeEnd() * DeleteItemThresholdMultiplier;
        }

        protected override Vector2 GetStartVisibleTransformOffset(Bounds viewBounds, Bounds contentBounds)
        {
            return GetVector(viewBounds.min.y - contentBounds.min.y);
        }

        protected override Vector2 GetEndVisibleTransformOffset(Bounds viewBounds, Bounds contentBounds)
        {
            return GetVector(viewBounds.max.y - contentBounds.max.y);
        }

        /// <summary>
        /// Pivot and both y anchors are 1 (top) normally and 0 (bottom) when reversed. The y
        /// position is zeroed only on init.
        /// </summary>
        protected override void UpdateContentRectTransform(bool fromInit)
        {
            if (content == null)
            {
                return;
            }

            var pivot = content.pivot;
            pivot.y = IsReverse() ? 0 : 1;
            content.pivot = pivot;

            if (fromInit)
            {
                var anchoredPosition = content.anchoredPosition;
                anchoredPosition.y = 0;
                content.anchoredPosition = anchoredPosition;
            }

            var anchorMin = content.anchorMin;
            anchorMin.y = IsReverse() ? 0 : 1;
            content.anchorMin = anchorMin;

            var anchorMax = content.anchorMax;
            anchorMax.y = IsReverse() ? 0 : 1;
            content.anchorMax = anchorMax;
        }
    }
}
