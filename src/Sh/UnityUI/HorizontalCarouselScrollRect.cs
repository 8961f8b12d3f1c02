/*
 * Implements CarouselScrollRect's layout hooks for the x axis. Sizes come from the content's
 * GridLayoutGroup cell width when one is present, otherwise from each item's preferred width. The
 * tests for adding and removing items compare the left and right edges of the view and content
 * bounds. Content is pinned to the left edge, or to the right when reversed, and GetVector negates
 * x values.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    [DisallowMultipleComponent]
    public class HorizontalCarouselScrollRect : CarouselScrollRect
    {
        #region Unity lifecycle

        protected override void Awake()
        {
            // The grid is looked up once, after base initialisation; a grid added later is not
            // seen.
            base.Awake();
            if (content != null)
            {
                _grid = content.GetComponent<GridLayoutGroup>();
            }
            UpdateContentRectTransform(true);
        }

        #endregion Unity lifecycle

        #region Implementation of abstract methods

        protected override bool IsHorizontal()
        {
            return true;
        }

        protected override float GetSize(RectTransform item)
        {
            // Each item's size includes one spacing, e.g. a cell width of 200 with spacing 10
            // gives 210.
            float size = GetSpacing();
            if (_grid != null)
            {
                size += _grid.cellSize.x;
            }
            else
            {
                size += LayoutUtility.GetPreferredWidth(item);
            }
            return size;
        }

        protected override float GetDimension(Vector2 vector)
        {
            return vector.x;
        }

        protected override Vector2 GetVector(float value)
        {
            // Negated so a positive value moves the content left, which reveals later items while
            // the content is anchored on the left.
            return new Vector2(-value, 0);
        }

        protected override bool IsNewItemAtStartNeeded(Bounds viewBounds, Bounds contentBounds, bool includeSpacing)
        {
            // True when a gap of at least one spacing (or zero) shows between the view's left edge
            // and the first item. For example, content.min.x 10, view.min.x 0, no padding and
            // spacing 5 gives true.
            return contentBounds.min.x + padding.left - viewBounds.min.x >= (includeSpacing ? GetSpacing() : 0);
        }

        protected override bool IsDeleteItemAtStartNeeded(Bounds viewBounds, Bounds contentBounds)
        {
            return viewBounds.min.x - contentBounds.min.x > GetSizeStart() * DeleteItemThresholdMultiplier;
        }

        protected override bool IsNewItemAtEndNeeded(Bounds viewBounds, Bounds contentBounds, bool includeSpacing)
        {
            // When the visible count is not a multiple of GetConstraintCount(), the gap is
            // measured back from GetSizeEnd() instead of from the right padding. For example, 5
            // visible with a count of 2 takes this branch.
            if(GetVisibleTransformsCount() % GetConstraintCount()!=0)
            {
                return viewBounds.max.x - (contentBounds.max.x - GetSizeEnd()) >= (includeSpacing ? GetSpacing() : 0);
            }
            else
            {
                return viewBounds.max.x - (contentBounds.max.x - padding.right) >= (includeSpacing ? GetSpacing() : 0);
            }
        }

        protected override bool IsDeleteItemAtEndNeeded(Bounds viewBounds, Bounds contentBounds)
        {
            // An item is removed only once the content hidden past the view exceeds the end item's
            // size scaled by DeleteItemThresholdMultiplier, not as soon as it leaves the view.
            return contentBounds.max.x - viewBounds.max.x > GetSizeEnd() * DeleteItemThresholdMultiplier;
        }

        protected override Vector2 GetStartVisibleTransformOffset(Bounds viewBounds, Bounds contentBounds)
        {
            return GetVector(contentBounds.min.x - viewBounds.min.x);
        }

        protected override Vector2 GetEndVisibleTransformOffset(Bounds viewBounds, Bounds contentBounds)
        {
            return GetVector(contentBounds.max.x - viewBounds.max.x);
        }

        /// <summary>
        /// Pivot and both x anchors go to 0 normally and to 1 when reversed. The x position is
        /// zeroed only on init, so calls with fromInit false keep the current offset.
        /// </summary>
        protected override void UpdateContentRectTransform(bool fromInit)
        {
            if (content == null)
            {
                return;
            }

            var pivot = content.pivot;
            pivot.x = IsReverse() ? 1 : 0;
            content.pivot = pivot;

            if (fromInit)
            {
                var anchoredPosition = content.anchoredPosition;
                anchoredPosition.x = 0;
                content.anchoredPosition = anchoredPosition;
            }

            var anchorMin = content.anchorMin;
            anchorMin.x = IsReverse() ? 1 : 0;
            content.anchorMin = anchorMin;

            var anchorMax = content.anchorMax;
            anchorMax.x = IsReverse() ? 1 : 0;
            content.anchorMax = anchorMax;
        }

        #endregion Implementation of abstract methods

        #region Private fields

        private GridLayoutGroup _grid;

        #endregion Private fields
    }
}
