/*
 * Runs a virtualised carousel on a ScrollRect-style drag, wheel, inertia and elastic engine. Only
 * part of the data is kept as child objects under content; elements are obtained from and handed
 * back to the caller through the delegate fields. LateUpdate calls UpdateItems, which repeatedly
 * calls UpdateBounds. UpdateBounds asks the subclass predicates whether a grid line must be added
 * or stored at either end, and every add or remove shifts anchoredPosition, m_PrevPosition and
 * m_ContentStartPosition together so the items on screen keep their place. Subclasses supply the
 * scroll axis through GetSize, GetDimension and GetVector. The cached indexes _startItemIndex,
 * _endItemIndex and _newItemCandidate tie recycling, ScrollToIndex and smooth scrolling together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Sh.Extensions;
using Sh.Utils.Log;

namespace Sh.UnityUI
{
    /// <summary>
    ///   Carousel based on <see>ScrollRect</see>.
    ///   Only elements that are visible and their neighbours alive.
    /// </summary>
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public abstract class CarouselScrollRect:
        UIBehaviour,
        IInitializePotentialDragHandler,
        IBeginDragHandler, IEndDragHandler, IDragHandler, IScrollHandler, ICanvasElement, ILayoutElement, ILayoutGroup,
        ILayoutController
    {
        /// <summary>
        /// Called with a data index and returns the component whose object becomes a child of
        /// content; InstantiateNextItem reparents it with worldPositionStays false.
        /// </summary>
        [HideInInspector]
        public RestoreOrCreateElementDelegate RestoreOrCreateElement;
        /// <summary>
        /// Receives a child that leaves the kept set. Every counting and lookup method counts only
        /// activeSelf children, so this must deactivate or detach the child, or the delete loops
        /// pick the same child again.
        /// </summary>
        [HideInInspector]
        public StoreElementDelegate StoreElement;
        /// <summary>
        /// When it returns false, CheckDeleteItemsConditions refuses every deletion and
        /// RecycleElements leaves out-of-range children unbound. It also turns on the scroll-to
        /// shortcut in CheckNewItemsConditions.
        /// </summary>
        [HideInInspector]
        public StoreElementNeededDelegate IsStoreElementNeeded;
        /// <summary>
        /// Rebinds an existing child to a new data index during RecycleElements, without creating a
        /// new element.
        /// </summary>
        [HideInInspector]
        public InitElementDelegate InitElement;
        /// <summary>
        /// Maps a child back to its data index. Start and end indexes, candidates and visibility
        /// checks all rely on it.
        /// </summary>
        [HideInInspector]
        public IndexOfElementDelegate GetDataIndexOfElement;
        /// <summary>
        /// Total number of data items. It is called without a null check throughout, so it must be
        /// assigned before the component updates.
        /// </summary>
        [HideInInspector]
        public TotalElementsCountDelegate GetTotalDataElementsCount;
        /// <summary>
        /// Raised by StopDragging, before m_Dragging is cleared.
        /// </summary>
        [HideInInspector]
        public ScrollDragEnded OnScrollDragEnded;

        /// <summary>
        /// Reverse order. It moves position compensation from the start side to the end side, and
        /// makes recycled indexes run downward from _newItemCandidate.
        /// </summary>
        [SerializeField] private bool _isReverse;
        /// <summary>
        /// Cyclic mode wraps the candidates: before index 0 comes total-1, and after total-1 comes
        /// 0. It also turns off the elastic spring-back in LateUpdate.
        /// </summary>
        [SerializeField] private bool _isCyclic;
        /// <summary>
        /// Inverted and passed as includeSpacing to the subclass "new item needed" predicates.
        /// </summary>
        [SerializeField] private bool _dontUseSpacingInNewItemConditions;
        /// <summary>
        /// Non-null only while ScrollToIndex runs UpdateItems. It keeps CheckNewItemsConditions and
        /// UpdateItems adding items toward the target.
        /// </summary>
        private int? _scrollToIndex;
        /// <summary>
        /// Zero means not yet computed; GetConstraintCount caches only positive results.
        /// </summary>
        private int _constraintCount;
        /// <summary>
        /// Captured in Awake; ClearSmoothScroll writes it back into m_Elasticity.
        /// </summary>
        private float _initialElasticity;
        /// <summary>
        /// Per-axis cap on the speed that LateUpdate derives from smooth scrolling; null means no
        /// cap.
        /// </summary>
        private Vector2? _maxSmoothScrollSpeed;
        /// <summary>
        /// While set, LateUpdate evaluates it at the time since SmoothScrollToIndex and turns the
        /// result into the speed cap.
        /// </summary>
        private AnimationCurve _smoothScrollSpeedCurve;
        private float _smoothScrollStartTime;
        protected const float DeleteItemThresholdMultiplier = 1.2f;
        /// <summary>
        /// Lazily copied reference to the content LayoutGroup's padding; see padding.
        /// </summary>
        private RectOffset _padding;

        /// <summary>
        /// Needs a LayoutGroup on content and caches the reference on first access. GetPaddingStart
        /// and GetPaddingEnd read it.
        /// </summary>
        public RectOffset padding
        {
            get
            {
                if (_padding != null)
                    return _padding;
                _padding = content.GetComponent<LayoutGroup>().padding;
                return _padding;
            }
        }

        /// <summary>
        /// Set to true in Awake. It gates OnScroll, OnBeginDrag and OnDrag, but not OnEndDrag.
        /// </summary>
        public bool IsDragEnabled { get; set; }

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public MovementType movementType
        {
            get { return m_MovementType; }
            set { m_MovementType = value; }
        }

        public float elasticity
        {
            get { return m_Elasticity; }
            set { m_Elasticity = value; }
        }

        public bool inertia
        {
            get { return m_Inertia; }
            set { m_Inertia = value; }
        }

        public float decelerationRate
        {
            get { return m_DecelerationRate; }
            set { m_DecelerationRate = value; }
        }

        public float scrollSensitivity
        {
            get { return m_ScrollSensitivity; }
            set { m_ScrollSensitivity = value; }
        }

        public RectTransform viewport
        {
            get { return m_Viewport; }
            // Re-registers for a layout rebuild so the new viewport is measured.
            set
            {
                m_Viewport = value;
                SetDirtyCaching();
            }
        }

        public ScrollRectEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        /// <summary>
        /// Falls back from m_Viewport to this object's own RectTransform. Once m_ViewRect is
        /// cached, assigning viewport later does not replace it. GetBounds uses it as the
        /// coordinate space for all bounds.
        /// </summary>
        protected RectTransform viewRect
        {
            get
            {
                if (m_ViewRect == null)
                    m_ViewRect = m_Viewport;
                if (m_ViewRect == null)
                    m_ViewRect = (RectTransform)transform;
                return m_ViewRect;
            }
        }
        public Vector2 velocity
        {
            get { return m_Velocity; }
            // Raising the flag makes LateUpdate skip the elastic spring for this frame, so an
            // externally set velocity is not damped right away.
            set { m_Velocity = value; m_SetVelocityInThisFrame = true; }
        }
        [SerializeField] private MovementType m_MovementType = MovementType.Elastic;
        [SerializeField] private float m_Elasticity = 0.1f; // Only used for MovementType.Elastic
        [SerializeField] private bool m_Inertia = true;
        [SerializeField] private float m_DecelerationRate = 0.135f; // Only used when inertia is enabled
        [SerializeField] private float m_ScrollSensitivity = 1.0f;
        [SerializeField] private RectTransform m_Content;
        [SerializeField] private RectTransform m_Viewport;
        private RectTransform m_ViewRect;
        [SerializeField] private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        /// <summary>
        /// Corner buffer reused by GetBounds to avoid allocating on each call.
        /// </summary>
        private readonly Vector3[] m_Corners = new Vector3[4];
        /// <summary>
        /// Pointer position in viewRect-local space at drag start; OnDrag measures the pointer
        /// delta from it.
        /// </summary>
        private Vector2 m_PointerStartLocalCursor = Vector2.zero;
        /// <summary>
        /// Content position at drag start. It is shifted whenever items are added or removed at the
        /// compensated end, so the next OnDrag does not jump.
        /// </summary>
        private Vector2 m_ContentStartPosition = Vector2.zero;
        /// <summary>
        /// Content bounds in viewRect space. UpdateBounds may enlarge them to the view size when
        /// the content is smaller.
        /// </summary>
        private Bounds m_ContentBounds;
        private Bounds m_ViewBounds;
        private Vector2 m_Velocity;
        /// <summary>
        /// Cleared at the end of every LateUpdate.
        /// </summary>
        private bool m_SetVelocityInThisFrame;
        private bool m_Dragging;
        /// <summary>
        /// Position at the last snapshot. It is used for the drag velocity estimate and for change
        /// detection, and is shifted together with the content when items are added or removed.
        /// </summary>
        private Vector2 m_PrevPosition = Vector2.zero;
        private Bounds m_PrevContentBounds;
        private Bounds m_PrevViewBounds;
        /// <summary>
        /// Set by Rebuild at PostLayout and cleared in OnDisable; EnsureLayoutHasRebuilt forces a
        /// canvas update while it is false.
        /// </summary>
        [NonSerialized]
        private bool m_HasRebuiltLayout;

        protected CarouselScrollRect()
        {
            // flexibleWidth has a private setter, so this is the only place its -1 value is set.
            flexibleWidth = -1;
        }

        [NonSerialized]
        private RectTransform m_Rect;
        private RectTransform rectTransform
        {
            get
            {
                if (m_Rect == null)
                    m_Rect = GetComponent<RectTransform>();
                return m_Rect;
            }
        }

        public bool IsDragging()
        {
            return m_Dragging;
        }

        /// <summary>
        /// Elasticity is captured after base initialisation so that ClearSmoothScroll can restore
        /// the serialized value.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            _initialElasticity = m_Elasticity;
            IsDragEnabled = true;
        }

        /// <summary>
        /// -666 marks "not computed yet"; GetSpacing replaces it on first call.
        /// </summary>
        private float _spacing = -666;

        /// <summary>
        /// Reads spacing from a HorizontalOrVerticalLayoutGroup, or projects GridLayoutGroup
        /// spacing onto the scroll axis, and otherwise uses 0. The result is cached, including the
        /// 0 cached when content is null at the first call.
        /// </summary>
        public float GetSpacing()
        {
            if (_spacing != -666)
                return _spacing;
            _spacing = 0.0f;
            if (content == null)
                return _spacing;
            var layoutGroup = content.GetComponent<HorizontalOrVerticalLayoutGroup>();
            if (layoutGroup != null)
            {
                _spacing = layoutGroup.spacing;
                return _spacing;
            }

            var gridLayoutGroup = content.GetComponent<GridLayoutGroup>();
            if (gridLayoutGroup != null)
            {
                _spacing = GetDimension(gridLayoutGroup.spacing);
            }
            return _spacing;
        }

        /// <summary>
        /// Returns how many items share one line across the scroll axis; it is 1 without a grid.
        /// Example for a Flexible grid in a horizontal carousel: height 400, padding 10+10, spacing
        /// 20, cell 100 gives (400-20+20)/(100+20) = 3.33, truncated to 3. The extra spacing in the
        /// numerator accounts for n cells having only n-1 gaps.
        /// </summary>
        protected int GetConstraintCount()
        {
            if (_constraintCount > 0)
                return _constraintCount;
            _constraintCount = 1;
            if (content == null)
                return _constraintCount;
            var gridLayoutGroup = content.GetComponent<GridLayoutGroup>();
            if (gridLayoutGroup == null)
                return _constraintCount;
            if (gridLayoutGroup.constraint == GridLayoutGroup.Constraint.Flexible)
            {
                // A horizontal carousel stacks cells vertically within each line, so the cross
                // axis is height; otherwise it is width.
                var isHorizontal = this is HorizontalCarouselScrollRect;
                var rectTransform = gridLayoutGroup.GetComponent<RectTransform>();
                _constraintCount = (int)(isHorizontal
                    ? (rectTransform.rect.height - gridLayoutGroup.padding.top - gridLayoutGroup.padding.bottom +
                       gridLayoutGroup.spacing.y) / (gridLayoutGroup.cellSize.y + gridLayoutGroup.spacing.y)
                    : (rectTransform.rect.width - gridLayoutGroup.padding.left - gridLayoutGroup.padding.right +
                       gridLayoutGroup.spacing.x) / (gridLayoutGroup.cellSize.x + gridLayoutGroup.spacing.x));
            }
            else
            {
                _constraintCount = gridLayoutGroup.constraintCount;
            }
            return _constraintCount;
        }

        /// <summary>
        /// Overridden by subclasses; the base enables neither axis, so SetContentAnchoredPosition
        /// keeps both coordinates and CalculateOffset returns zero.
        /// </summary>
        protected virtual bool IsHorizontal()
        {
            return false;
        }

        protected virtual bool IsVertical()
        {
            return false;
        }

        public bool IsReverse()
        {
            return _isReverse;
        }

        /// <summary>
        /// Rebuilds and measures first. If content is at least as wide as the view, nothing
        /// changes; otherwise pivot and anchors move to x 0.5 with x position 0, so the content
        /// sits centred.
        /// </summary>
        public void CenterHorizontallyIfContentIsSmall()
        {
            rectTransform.ForceRebuild();
            m_ViewBounds = GetBounds(viewRect);
            m_ContentBounds = GetBounds(m_Content);
            var contentBoundsSize = m_ContentBounds.size;
            if (contentBoundsSize.x >= m_ViewBounds.size.x)
                return;
            content.pivot = new Vector2(0.5f, content.pivot.y);
            content.anchoredPosition = content.anchoredPosition.WhereX(0);
            content.anchorMin = content.anchorMin.WhereX(0.5f);
            content.anchorMax = content.anchorMax.WhereX(0.5f);
        }

        /// <summary>
        /// Undoes the centring: pivot and anchors go to the right edge (1) when reversed and to the
        /// left edge (0) otherwise, with x position reset to 0.
        /// </summary>
        public void RestoreHorizontalPivot()
        {
            rectTransform.ForceRebuild();
            content.pivot = content.pivot.WhereX(IsReverse() ? 1 : 0);
            content.anchoredPosition = content.anchoredPosition.WhereX(0);
            content.anchorMin = content.anchorMin.WhereX(IsReverse() ? 1 : 0);
            content.anchorMax = content.anchorMax.WhereX(IsReverse() ? 1 : 0);
        }

        /// <summary>
        /// "Visible" here means an activeSelf child of content, not one inside the viewport; these
        /// helpers define the kept set that the rest of the class works on.
        /// </summary>
        protected int GetVisibleTransformsCount()
        {
            var count = 0;
            for (var childIndex = 0; childIndex < content.childCount; childIndex++)
            {
                if (content.GetChild(childIndex).gameObject.activeSelf)
                    count++;
            }
            return count;
        }

        public IEnumerable<RectTransform> GetVisibleTransforms()
        {
            for (var childIndex = 0; childIndex < content.childCount; childIndex++)
            {
                var rectTransform = (RectTransform)content.GetChild(childIndex);
                if (rectTransform.gameObject.activeSelf)
                    yield return rectTransform;
            }
        }

        /// <summary>
        /// Finds the index-th active child, skipping inactive ones. It returns null for an index
        /// outside the range, including -1 from an empty set.
        /// </summary>
        private RectTransform GetVisibleTransform(int index)
        {
            var visibleTransformIndex = 0;
            for (var childIndex = 0; childIndex < content.childCount; childIndex++)
            {
                var child = content.GetChild(childIndex);
                if (!child.gameObject.activeSelf)
                    continue;
                if (visibleTransformIndex == index)
                    return (RectTransform)child;
                visibleTransformIndex++;
            }
            return null;
        }

        /// <summary>
        /// Linear scan over the active children, returning the first child bound to dataIndex, or
        /// null.
        /// </summary>
        private RectTransform GetVisibleTransformByData(int dataIndex)
        {
            foreach (var item in GetVisibleTransforms())
            {
                var dataIndexOfElement = GetDataIndexOfElement(item);
                if (dataIndexOfElement == dataIndex)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Data index of the first active child, or 0 when there is none.
        /// </summary>
        private int GetStartVisibleIndex()
        {
            var itemTransform = GetVisibleTransform(0);
            if (itemTransform != null)
                return GetDataIndexOfElement(itemTransform);
            return 0;
        }

        private RectTransform GetStartVisibleTransform()
        {
            return GetVisibleTransform(0);
        }

        /// <summary>
        /// In cyclic mode it reads the last child directly, because wrapped indexes are not
        /// consecutive. Otherwise it derives start + count - 1, clamped to [0, total-1]. Example:
        /// start 5, 4 children, total 7 gives min(6, 8) = 6.
        /// </summary>
        private int GetEndVisibleIndex()
        {
            if (_isCyclic)
            {
                return GetDataIndexOfElement(GetEndVisibleTransform());
            }
            var visibleTransformsCount = GetVisibleTransformsCount();
            return visibleTransformsCount == 0
                ? 0
                : Math.Min(GetTotalDataElementsCount() - 1, Math.Max(GetStartVisibleIndex() + visibleTransformsCount - 1, 0));
        }

        private RectTransform GetEndVisibleTransform()
        {
            return GetVisibleTransform(GetVisibleTransformsCount() - 1);
        }

        /// <summary>
        /// The data index at the far end of the scroll direction: the last one normally, 0 when
        /// reversed. ScrollToIndex uses it to tell whether the tail is already on screen.
        /// </summary>
        private int GetOutDataIndex()
        {
            return _isReverse ? 0 : GetTotalDataElementsCount() - 1;
        }

        /// <summary>
        /// Refreshes the cached first and last data indexes from the outermost active children, or
        /// sets both to -1 when none are active.
        /// </summary>
        private void UpdateVisibleBoundsIndexes()
        {
            var visibleTransformsCount = GetVisibleTransformsCount();
            _startItemIndex = visibleTransformsCount <= 0 ? -1 : GetDataIndexOfElement(GetStartVisibleTransform());
            _endItemIndex = visibleTransformsCount <= 0 ? -1 : GetDataIndexOfElement(GetEndVisibleTransform());
        }

        /// <summary>
        /// The index before the first child. In cyclic mode 0 wraps to total-1, so with total 10
        /// and start 0 this gives 9; non-cyclic it gives -1, which NewItemAtStart rejects. With no
        /// children it falls back to _newItemCandidate.
        /// </summary>
        private int GetNewItemAtStartCandidate()
        {
            if (_isCyclic)
            {
                if (GetVisibleTransformsCount() > 0)
                {
                    var startIndex = GetStartVisibleIndex();
                    if (startIndex == 0)
                        startIndex = GetTotalDataElementsCount();
                    return startIndex - 1;
                }
            }
            else if (GetVisibleTransformsCount() > 0)
            {
                return GetStartVisibleIndex() - 1;
            }
            return _newItemCandidate;
        }

        /// <summary>
        /// Adds up to one grid line (constraintCount items) before the first child and returns the
        /// line's size, the largest added item's size. It returns 0 if nothing could be added,
        /// which UpdateStartItems treats as no change.
        /// </summary>
        protected float NewItemAtStart()
        {
            if (_isCyclic || GetTotalDataElementsCount() != 0)
            {
                if (!_isCyclic)
                {
                    // already showing all possible items
                    if (GetVisibleTransformsCount() == GetTotalDataElementsCount()) return 0.0f;
                }

                var size = 0.0f;
                var constraintCount = GetConstraintCount();
                for (var constraintIndex = 0; constraintIndex < constraintCount; constraintIndex++)
                {
                    // Re-checked on each pass because every pass adds a child.
                    if (!_isCyclic && GetVisibleTransformsCount() == GetTotalDataElementsCount())
                        break;
                    var candidateIndex = GetNewItemAtStartCandidate();
                    if (candidateIndex < 0 || candidateIndex >= GetTotalDataElementsCount())
                        break;
                    var item = InstantiateNextItem(candidateIndex);
                    // The new child becomes the first sibling, so sibling order keeps following
                    // data order and GetVisibleTransform(0) stays the start item.
                    item.SetAsFirstSibling();
                    item.ForceRebuild();
                    size = Mathf.Max(GetSize(item), size);
                }
                // Items are compensated only on the side opposite the content's anchor. Without
                // reversal, growth at the start would push existing items forward, so the content
                // and both drag and velocity references move back by the line size. Reverse order
                // compensates in NewItemAtEnd instead.
                if (!IsReverse())
                {
                    var vector = GetVector(size);
                    content.anchoredPosition += vector;
                    m_PrevPosition += vector;
                    m_ContentStartPosition += vector;
                }
                UpdateVisibleBoundsIndexes();
                return size;
            }
            return 0.0f;
        }

        /// <summary>
        /// Leading padding along the scroll axis: left for horizontal, top otherwise.
        /// </summary>
        private float GetPaddingStart()
        {
            return IsHorizontal() ? padding.left : padding.top;
        }

        /// <summary>
        /// Size of the first child plus leading padding, or just the padding when there are no
        /// children. GetScrollOffset and EstimateDistanceToElement use it as a per-item length
        /// estimate.
        /// </summary>
        protected float GetSizeStart()
        {
            var result = GetVisibleTransformsCount() != 0 ? GetSize(GetStartVisibleTransform()) : 0.0f;
            result += GetPaddingStart();
            return result;
        }

        public float GetItemSize()
        {
            return GetSizeStart();
        }

        /// <summary>
        /// Stores up to one grid line from the start and returns its size. The outer check needs at
        /// least two children; inside the line, removal goes on until constraintCount items are
        /// stored or none remain.
        /// </summary>
        protected float DeleteItemAtStart()
        {
            if (GetTotalDataElementsCount() != 0 && GetVisibleTransformsCount() > 1)
            {
                var size = 0.0f;
                var constraintCount = GetConstraintCount();
                for (var constraintIndex = 0; constraintIndex < constraintCount; constraintIndex++)
                {
                    if (GetVisibleTransformsCount() == 0)
                        break;
                    var item = GetVisibleTransform(0);
                    size = Mathf.Max(GetSize(item), size);
                    // StoreElement has to drop the child from the active set, or the next pass
                    // measures and stores the same child again.
                    StoreElement(item);
                }
                // Mirror of NewItemAtStart: removing leading items would pull the rest backward,
                // so the content and its references move forward by the removed size.
                if (!IsReverse())
                {
                    var vector = GetVector(size);
                    content.anchoredPosition -= vector;
                    m_PrevPosition -= vector;
                    m_ContentStartPosition -= vector;
                }
                UpdateVisibleBoundsIndexes();
                return size;
            }
            return 0.0f;
        }

        /// <summary>
        /// The index after the last child. In cyclic mode total-1 wraps to 0; non-cyclic it may
        /// equal total, which NewItemAtEnd rejects. With no children it falls back to
        /// _newItemCandidate.
        /// </summary>
        private int GetNewItemAtEndCandidate()
        {
            if (_isCyclic)
            {
                if (GetVisibleTransformsCount() > 0)
                {
                    var endIndex = GetEndVisibleIndex();
                    if (endIndex == GetTotalDataElementsCount() - 1)
                        return 0;
                    return endIndex + 1;
                }
            }
            else
            {
                var visibleTransformCount = GetVisibleTransformsCount();
                if (visibleTransformCount > 0)
                {
                    return GetEndVisibleIndex() + 1;
                }
            }
            return _newItemCandidate;
        }

        /// <summary>
        /// Adds items after the last child until the last grid line is full, or adds a whole new
        /// line when it already is. In reverse order the content is shifted to compensate.
        /// </summary>
        protected float NewItemAtEnd()
        {
            if (_isCyclic || GetTotalDataElementsCount() != 0)
            {
                if (!_isCyclic)
                {
                    // already showing all possible items
                    if (GetVisibleTransformsCount() == GetTotalDataElementsCount()) return 0.0f;
                }

                var size = 0.0f;
                var constraintCount = GetConstraintCount();
                // Example with a constraint of 3: 7 children gives 3 - 7 % 3 = 2 items to complete
                // the line; 6 children gives 3, a full new line.
                var itemsLeftInFirstLine = constraintCount - GetVisibleTransformsCount() % constraintCount;
                for (var constraintIndex = 0; constraintIndex < itemsLeftInFirstLine; constraintIndex++)
                {
                    if (!_isCyclic && GetVisibleTransformsCount() == GetTotalDataElementsCount())
                        break;
                    var candidateIndex = GetNewItemAtEndCandidate();
                    if (candidateIndex < 0 || candidateIndex >= GetTotalDataElementsCount())
                        break;
                    var item = InstantiateNextItem(candidateIndex);
                    // Last sibling keeps data order in sibling order, so GetEndVisibleTransform
                    // returns the new item.
                    item.SetAsLastSibling();
                    item.ForceRebuild();
                    size = Mathf.Max(GetSize(item), size);
                }
                if (IsReverse())
                {
                    var vector = GetVector(size);
                    content.anchoredPosition -= vector;
                    m_PrevPosition -= vector;
                    m_ContentStartPosition -= vector;
                }
                UpdateVisibleBoundsIndexes();
                return size;
            }
            return 0.0f;
        }

        /// <summary>
        /// Trailing padding along the scroll axis: right for horizontal, bottom otherwise.
        /// </summary>
        private float GetPaddingEnd()
        {
            return IsHorizontal() ? padding.right : padding.bottom;
        }

        /// <summary>
        /// Size of the last child plus trailing padding. GetScrollOffset uses it when the target
        /// lies past the end.
        /// </summary>
        protected float GetSizeEnd()
        {
            var result = GetVisibleTransformsCount() != 0 ? GetSize(GetEndVisibleTransform()) : 0.0f;
            result += GetPaddingEnd();
            return result;
        }

        /// <summary>
        /// Stores the last grid line, which may be partial, and returns the largest removed size.
        /// In reverse order the content is shifted to compensate.
        /// </summary>
        protected float DeleteItemAtEnd()
        {
            if (GetTotalDataElementsCount() != 0 && GetVisibleTransformsCount() > 1)
            {
                var size = 0.0f;
                // Example with a constraint of 3: 7 children removes 7 % 3 = 1 item; 6 children
                // gives 0, which becomes 3, a full line.
                var itemsLeftInFirstLine = GetVisibleTransformsCount() % GetConstraintCount();
                if (itemsLeftInFirstLine == 0)
                    itemsLeftInFirstLine = GetConstraintCount();
                for (var constraintIndex = 0; constraintIndex < itemsLeftInFirstLine; constraintIndex++)
                {
                    if (GetVisibleTransformsCount() == 0)
                        break;
                    var item = GetEndVisibleTransform();
                    size = Mathf.Max(GetSize(item), size);
                    StoreElement(item);
                }
                if (IsReverse())
                {
                    var vector = GetVector(size);
                    content.anchoredPosition += vector;
                    m_PrevPosition += vector;
                    m_ContentStartPosition += vector;
                }
                UpdateVisibleBoundsIndexes();
                return size;
            }
            return 0.0f;
        }

        /// <summary>
        /// Gets the element for a data index and parents it under content without keeping world
        /// position, so the layout group places it.
        /// </summary>
        private RectTransform InstantiateNextItem(int index)
        {
            var item = RestoreOrCreateElement(index);
            item.transform.SetParent(content, false);
            return item.GetComponent<RectTransform>();
        }

        /// <summary>
        /// The base predicates return false, so the base class never adds or deletes on its own;
        /// subclasses decide from view and content bounds.
        /// </summary>
        protected virtual bool IsNewItemAtStartNeeded(Bounds viewBounds, Bounds contentBounds, bool includeSpacing)
        {
            return false;
        }

        protected virtual bool IsDeleteItemAtStartNeeded(Bounds viewBounds, Bounds contentBounds)
        {
            return false;
        }

        protected virtual bool IsNewItemAtEndNeeded(Bounds viewBounds, Bounds contentBounds, bool includeSpacing)
        {
            return false;
        }

        protected virtual bool IsDeleteItemAtEndNeeded(Bounds viewBounds, Bounds contentBounds)
        {
            return false;
        }

        /// <summary>
        /// Allows deletion only when storing is enabled, children exist and the subclass wants it.
        /// It vetoes deletion while the content is displaced from its bounds by more than about 4.5
        /// units (squared offset above 20) and the opposite data end is on screen: the last item
        /// for start deletions, the first for end deletions.
        /// </summary>
        private bool CheckDeleteItemsConditions(bool start)
        {
            if (!IsStoreElementNeeded())
                return false;
            if (GetVisibleTransformsCount() == 0)
                return false;

            if (start && !IsDeleteItemAtStartNeeded(m_ViewBounds, m_ContentBounds))
                return false;
            if (!start && !IsDeleteItemAtEndNeeded(m_ViewBounds, m_ContentBounds))
                return false;

            var isWeakNoNeedMovement = CalculateOffset(Vector2.zero).sqrMagnitude > 20 &&
                                       GetTotalDataElementsCount() > 1 && GetVisibleTransformsCount() > 1 &&
                                       (start && IsElementVisible(GetTotalDataElementsCount() - 1) ||
                                        !start && IsElementVisible(0));
            return !(isWeakNoNeedMovement);
        }

        private bool CheckNewItemsConditions(bool start)
        {
            return CheckNewItemsConditions(start, !_dontUseSpacingInNewItemConditions);
        }

        /// <summary>
        /// No data means nothing can be added.
        /// </summary>
        private bool CheckNewItemsConditions(bool start, bool includeSpacing)
        {
            var thereIsSomeElements = GetTotalDataElementsCount() > 0;
            if (!thereIsSomeElements)
                return false;

            // During ScrollToIndex with storing disabled, items keep being added toward the target
            // without asking the subclass. Both directions compare against _startItemIndex.
            if (_scrollToIndex != null && !IsStoreElementNeeded())
            {
                if (start && _scrollToIndex.Value < _startItemIndex)
                    return true;
                if (!start && _scrollToIndex.Value > _startItemIndex)
                    return true;
            }

            if (start && !IsNewItemAtStartNeeded(m_ViewBounds, m_ContentBounds, includeSpacing))
                return false;
            if (!start && !IsNewItemAtEndNeeded(m_ViewBounds, m_ContentBounds, includeSpacing))
                return false;
            return true;
        }

        /// <summary>
        /// Adding wins over deleting in the same call. It returns true only when a nonzero size was
        /// added or removed, which UpdateBounds treats as needing a layout rebuild.
        /// </summary>
        protected bool UpdateStartItems()
        {
            if (CheckNewItemsConditions(true))
                return NewItemAtStart() > 0.0f;
            return CheckDeleteItemsConditions(true) && DeleteItemAtStart() > 0.0f;
        }

        protected bool UpdateEndItems()
        {
            if (CheckNewItemsConditions(false))
                return NewItemAtEnd() > 0.0f;
            return CheckDeleteItemsConditions(false) && DeleteItemAtEnd() > 0.0f;
        }

        protected virtual Vector2 GetStartVisibleTransformOffset(Bounds viewBounds, Bounds contentBounds)
        {
            return Vector2.zero;
        }

        protected virtual Vector2 GetEndVisibleTransformOffset(Bounds viewBounds, Bounds contentBounds)
        {
            return Vector2.zero;
        }

        /// <summary>
        /// Checks the child bound to index against m_ViewBounds as last measured, not as of now.
        /// full needs both bounds corners inside the view; otherwise any overlap counts. It returns
        /// false if no active child holds that index.
        /// </summary>
        public bool IsElementVisible(int index, bool full = false)
        {
            foreach (var item in GetVisibleTransforms())
            {
                var dataIndexOfElement = GetDataIndexOfElement(item);
                if (dataIndexOfElement != index)
                    continue;
                var bounds = GetBounds(item);
                if (full)
                    return m_ViewBounds.Contains(bounds.min)
                           &&
                           m_ViewBounds.Contains(bounds.max);
                return m_ViewBounds.Intersects(bounds);
            }
            return false;
        }

        /// <summary>
        /// Trims from the start and then from the end until CheckDeleteItemsConditions refuses. One
        /// counter starting at 100 is shared by both loops and bounds the total deletions.
        /// </summary>
        public void StoreInvisible()
        {
            var iterationCount = 100;

            while (true)
            {
                if (!CheckDeleteItemsConditions(true))
                    break;
                if (DeleteItemAtStart() <= 0.0f)
                    break;
                if (iterationCount-- <= 0)
                    break;
            }

            while (true)
            {
                if (!CheckDeleteItemsConditions(false))
                    break;
                if (DeleteItemAtEnd() <= 0.0f)
                    break;
                if (iterationCount-- <= 0)
                    break;
            }
        }
        
        /// <summary>
        /// Rebinds the existing children to consecutive data indexes from _newItemCandidate,
        /// counting down when reversed and assigning from the last child so that sibling order
        /// still ascends. Example: candidate 8, total 10, four children. Children 0 and 1 get 8 and
        /// 9. The third maps to 10, is stored, and its slot is revisited with the remaining child,
        /// which maps to 11 and is stored too.
        /// </summary>
        private void RecycleElements()
        {
            for (var visibleIndex = 0; visibleIndex < GetVisibleTransformsCount(); visibleIndex++)
            {
                var recycledDataIndex = !_isReverse
                    ? _newItemCandidate + visibleIndex
                    : _newItemCandidate - visibleIndex;
                var transformIndex = !_isReverse
                    ? visibleIndex
                    : GetVisibleTransformsCount() - visibleIndex - 1;
                if (recycledDataIndex >= 0 && recycledDataIndex < GetTotalDataElementsCount())
                {
                    InitElement(GetVisibleTransform(transformIndex), recycledDataIndex);
                }
                else
                {
                    // With storing disabled, an out-of-range child keeps its old binding.
                    if (!IsStoreElementNeeded())
                        continue;
                    var item = GetVisibleTransform(transformIndex);
                    var size = GetSize(item);
                    StoreElement(item);
                    // The stored child has left the active set, so the same position is visited
                    // again with the next child.
                    visibleIndex--;
                    _newItemCandidate += !_isReverse ? 1 : -1;
                    // Content is shifted for a stored child only during a scroll-to, whose
                    // position is recalculated afterwards; a plain refresh leaves the position
                    // alone.
                    if (!IsScrollToNow())
                        continue;
                    if (IsReverse())
                    {
                        var vector = GetVector(size);
                        content.anchoredPosition += vector;
                        m_PrevPosition += vector;
                        m_ContentStartPosition += vector;
                    }
                    else
                    {
                        var vector = GetVector(size);
                        content.anchoredPosition -= vector;
                        m_PrevPosition -= vector;
                        m_ContentStartPosition -= vector;
                    }
                }
            }
            RecycleWorkaround();
            UpdateVisibleBoundsIndexes();
        }

        /// <summary>
        /// Runs after recycling. When every child was stored and the candidate ended at or past the
        /// data end, it restarts from the first data index (last when reversed), measures again and
        /// fills both ends. It reads the m_ViewRect field directly, so it returns early if viewRect
        /// was never accessed.
        /// </summary>
        private void RecycleWorkaround()
        {
            var totalElementsCount = GetTotalDataElementsCount();
            var areAllElementsCleaned = totalElementsCount > 0
                && GetVisibleTransformsCount() == 0
                && !(_newItemCandidate < totalElementsCount);
            if (!areAllElementsCleaned)
                return;

            _newItemCandidate = IsReverse() ? GetTotalDataElementsCount() - 1 : 0;

            if (m_ViewRect == null || m_Content == null)
                return;

            m_ViewRect.ForceRebuild();
            m_ViewBounds = GetBounds(viewRect);
            m_ContentBounds = GetBounds(m_Content);

            UpdateStartItems();
            UpdateEndItems();
        }

        /// <summary>
        /// Chooses the first data index a Refresh rebinds from. RememberRectIndex reuses the cached
        /// start (end when reversed), floored at 0. RememberDataIndex reads the current outermost
        /// child, or uses 0 without children. An unknown value logs a warning and behaves like
        /// RememberDataIndex.
        /// </summary>
        private int GetNewItemCandidate(CarouselRefreshStrategy strategy)
        {
            switch (strategy)
            {
                case CarouselRefreshStrategy.ScrollToBegin:
                    return IsReverse() ? GetTotalDataElementsCount() - 1 : 0;
                case CarouselRefreshStrategy.ScrollToEnd:
                    return IsReverse() ? 0 : GetTotalDataElementsCount() - 1;
                case CarouselRefreshStrategy.RememberRectIndex:
                    return Math.Max(IsReverse() ? _endItemIndex : _startItemIndex, 0);
                case CarouselRefreshStrategy.RememberDataIndex:
                {
                    if (GetVisibleTransformsCount() <= 0)
                        return 0;
                    var itemWithExistingDataIndex = GetDataIndexOfElement(IsReverse()
                        ? GetEndVisibleTransform()
                        : GetStartVisibleTransform());
                    return itemWithExistingDataIndex;
                }
            }

            Sh.Utils.Log.Logger.WarningFormat("Unknown RefreshStrategy {0}", strategy);
            if (GetVisibleTransformsCount() <= 0)
                return 0;
            return GetDataIndexOfElement(IsReverse() ? GetEndVisibleTransform() : GetStartVisibleTransform());
        }

        /// <summary>
        /// ScrollToBegin and ScrollToEnd become a forced ScrollToIndex. Other strategies rebind the
        /// current children in place, fill any gaps, and snapshot the state so the rebinding does
        /// not count as movement in the next LateUpdate.
        /// </summary>
        public void Refresh(CarouselRefreshStrategy strategy)
        {
            _newItemCandidate = GetNewItemCandidate(strategy);
            if (strategy == CarouselRefreshStrategy.ScrollToBegin
                || strategy == CarouselRefreshStrategy.ScrollToEnd)
            {
                ScrollToIndex(_newItemCandidate, true);
            }
            else
            {
                if (GetVisibleTransformsCount() > 0)
                    RecycleElements();
                UpdateItems();
                UpdatePrevData();
            }
        }

        private bool IsScrollToNow()
        {
            return _scrollToIndex != null;
        }

        /// <summary>
        /// Cancels any smooth scroll and recycles the children around the target. If the target is
        /// already visible and force is false, the current position is kept. Otherwise the content
        /// is reset to zero, items are added toward the target while _scrollToIndex is set, and the
        /// content is then offset so the target sits where the reference child was. Velocity is
        /// cleared at the end.
        /// </summary>
        public void ScrollToIndex(int index, bool force)
        {
            ClearSmoothScroll();

            var totalElementsCount = GetTotalDataElementsCount();
            var visibleTransformsCount = GetVisibleTransformsCount();

            // If the data tail is already on screen, the candidate backs off so the recycled set
            // ends at the target. Example without reversal: index 9 with 4 children gives
            // candidate 6, so the children bind to 6..9.
            if (IsElementVisible(GetOutDataIndex()))
            {
                _newItemCandidate = IsReverse() ? index + visibleTransformsCount - 1 : index - visibleTransformsCount + 1;
            }
            else
            {
                _newItemCandidate = index;
            }

            if (_newItemCandidate >= totalElementsCount)
                _newItemCandidate = totalElementsCount - 1;
            if (_newItemCandidate < 0)
                _newItemCandidate = 0;
            var startNewItemCandidate = _newItemCandidate;

            RecycleElements();

            if (totalElementsCount == 0)
                return;
            // Visibility is checked for the clamped candidate, not for the raw index.
            if (!force && IsElementVisible(_newItemCandidate))
                return;
            PrepareAnchoredPosition();
            _scrollToIndex = startNewItemCandidate;
            UpdateItems();
            _scrollToIndex = null;

            UpdateAnchoredPositionAfterScrollTo(startNewItemCandidate);
            m_Velocity = Vector2.zero;
            UpdatePrevData();
        }

        /// <summary>
        /// Resets the content to the origin together with the drag and velocity references, so
        /// neither sees a jump.
        /// </summary>
        private void PrepareAnchoredPosition()
        {
            var vector = Vector3.zero;
            content.anchoredPosition = vector;
            m_PrevPosition = vector;
            m_ContentStartPosition = vector;
        }

        /// <summary>
        /// Rebuilds the viewport layout, then moves the content by GetScrollOffset, applying it
        /// only when the offset is above float epsilon.
        /// </summary>
        private void UpdateAnchoredPositionAfterScrollTo(int index)
        {
            if (GetVisibleTransformsCount() <= 0)
                return;
            viewport.ForceRebuild();
            var difference = GetScrollOffset(index);
            if (difference.sqrMagnitude > float.Epsilon)
            {
                content.anchoredPosition += difference;
                m_PrevPosition += difference;
                m_ContentStartPosition += difference;
            }
        }
        
        public void SetMaxSmoothScrollSpeed(Vector2 maxScrollSpeed)
        {
            _maxSmoothScrollSpeed = maxScrollSpeed;
        }

        /// <summary>
        /// The curve at time 0 gives the initial cap. LateUpdate then re-evaluates it each frame,
        /// until ClearSmoothScroll drops it when the smooth scroll ends or is interrupted.
        /// </summary>
        public void SetSmoothScrollSpeedCurve(AnimationCurve curve)
        {
            _smoothScrollSpeedCurve = curve;
            SetMaxSmoothScrollSpeed(GetVector(_smoothScrollSpeedCurve.Evaluate(0)));
        }

        /// <summary>
        /// Does nothing without children or data. The target is clamped into range (for example 15
        /// with 10 items becomes 9), and LateUpdate then moves toward it over the following frames.
        /// </summary>
        public void SmoothScrollToIndex(int index)
        {
            if (GetVisibleTransformsCount() == 0)
                return;
            if (GetTotalDataElementsCount() == 0)
                return;

            _smoothScrollIndex = Mathf.Clamp(index, 0, GetTotalDataElementsCount() - 1);
            _smoothScrollStartTime = Time.time;
            m_Velocity = Vector2.zero;
            UpdatePrevData();
        }

        /// <summary>
        /// First data index for the next recycle, and the fallback candidate when no children are
        /// active; -1 until first set.
        /// </summary>
        private int _newItemCandidate = -1;
        private int _startItemIndex = -1;
        private int _endItemIndex = -1;
        /// <summary>
        /// -1 means no smooth scroll is running.
        /// </summary>
        private int _smoothScrollIndex = -1;

        /// <summary>
        /// Also resets m_Elasticity to the Awake value, overwriting any value set through
        /// elasticity since then.
        /// </summary>
        private void ClearSmoothScroll()
        {
            m_Elasticity = _initialElasticity;
            _smoothScrollIndex = -1;
            _maxSmoothScrollSpeed = null;
            _smoothScrollSpeedCurve = null;
        }

        public bool IsSmoothScrollingNow()
        {
            return _smoothScrollIndex != -1;
        }

        /// <summary>
        /// Looks only at velocity; during a smooth scroll LateUpdate sets velocity from the step,
        /// so it usually reports true then as well.
        /// </summary>
        public bool IsScrollingNow()
        {
            return m_Velocity != Vector2.zero;
        }

        public void StopScrolling()
        {
            m_Velocity = Vector2.zero;
        }
        
        /// <summary>
        /// Moves 20% of the remaining distance per frame, clamped per axis to a quarter of the view
        /// size. Example: 800 remaining with a 600-wide view gives 160, capped at 150. Under one
        /// unit away it ends the smooth scroll but still returns this last step.
        /// </summary>
        private Vector2 GetSmoothScrollOffset(int scrollIndex)
        {
            if (scrollIndex == -1)
                return Vector2.zero;
            m_Velocity = Vector2.zero;
            var result = GetScrollOffset(scrollIndex);
            if (result.sqrMagnitude < 1)
            {
                ClearSmoothScroll();
            }
            result *= 0.2f;
            var xMaxOffset = m_ViewBounds.size.x / 4;
            result.x = Mathf.Clamp(result.x, -xMaxOffset, xMaxOffset);
            var yMaxOffset = m_ViewBounds.size.y / 4;
            result.y = Mathf.Clamp(result.y, -yMaxOffset, yMaxOffset);
            return result;
        }

        /// <summary>
        /// For a target outside the cached range, it estimates the distance as item size times the
        /// number of items beyond the edge. Example: start 10, end 14, target 20, end size 100
        /// gives +100 * 6 = 600. For a kept target, it takes the centre difference between the
        /// reference child (first, or last when reversed) and the target, minus
        /// content.anchoredPosition, projects it onto the axis, flips x for horizontal, and
        /// corrects it by CalculateOffset.
        /// </summary>
        private Vector2 GetScrollOffset(int scrollIndex)
        {
            if (scrollIndex < _startItemIndex || scrollIndex > _endItemIndex)
            {
                var movement = scrollIndex - _startItemIndex >= 0 ? 1 : -1;
                var elementSize = movement > 0 ? GetSizeEnd() : GetSizeStart();
                elementSize *= scrollIndex >= _startItemIndex
                    ? scrollIndex - _endItemIndex
                    : _startItemIndex - scrollIndex;
                return GetVector(movement*elementSize);
            }
            var newElement = GetVisibleTransformByData(scrollIndex);
            var transformBounds = GetBounds(newElement);
            var endItem = IsReverse() ? GetEndVisibleTransform() : GetStartVisibleTransform();
            var endItemBounds = GetBounds(endItem);
            var result = GetVector(GetDimension(endItemBounds.center - (Vector3)m_Content.anchoredPosition - transformBounds.center));
            if (IsHorizontal())
                result.x *= -1;
            result += CalculateOffset(result);
            return result;
        }

        /// <summary>
        /// Among the children bound to itemIndex, it takes the axis distance from the view centre
        /// to the child centre plus offset. It skips children below maxNegativePosition and keeps
        /// the smallest absolute value.
        /// </summary>
        public float EstimateDistanceToElement(int itemIndex, float offset, float maxNegativePosition)
        {
            float? nearestDistance = null;
            foreach (var element in GetVisibleTransforms())
            {
                var dataIndexOfElement = GetDataIndexOfElement(element);
                if (dataIndexOfElement != itemIndex)
                    continue;
                var bounds = GetBounds(element);
                var distance = GetDimension(bounds.center + (Vector3)GetVector(offset) - m_ViewBounds.center);
                if (distance < maxNegativePosition) continue;
                if (nearestDistance == null || Mathf.Abs(distance) < Mathf.Abs((float)nearestDistance))
                    nearestDistance = distance;
            }
            // With no match, it extrapolates from the last child, wrapping over total when the
            // target is not after the end. Example: end 8, total 10, target 2 gives 2 - 8 + 10 = 4
            // items of (start size + spacing), added to the distance of the last child's centre.
            if (nearestDistance == null)
            {
                var elementsBetween = itemIndex <= _endItemIndex
                    ? itemIndex - _endItemIndex + GetTotalDataElementsCount()
                    : itemIndex - _endItemIndex;
                var endElementBounds = GetBounds(GetEndVisibleTransform());
                var distanceToEndElementCenter = GetDimension(endElementBounds.center + (Vector3)GetVector(offset) - m_ViewBounds.center);
                nearestDistance = elementsBetween * (GetSizeStart() + GetSpacing()) + distanceToEndElementCenter + offset;
            }
            return (float)nearestDistance;
        }

        /// <summary>
        /// After layout, it refreshes the bounds without adding or removing items, snapshots them
        /// so the layout change does not count as movement, and marks the layout as built.
        /// </summary>
        public virtual void Rebuild(CanvasUpdate executing)
        {
            if (executing == CanvasUpdate.PostLayout)
            {
                UpdateBounds(updateItems: false);
                UpdatePrevData();
                m_HasRebuiltLayout = true;
            }
        }
        
        public virtual void LayoutComplete()
        {
        }

        public virtual void GraphicUpdateComplete()
        {
        }
        
        /// <summary>
        /// Registering makes the canvas call Rebuild, which sets m_HasRebuiltLayout.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            CanvasUpdateRegistry.RegisterCanvasElementForLayoutRebuild(this);
        }

        /// <summary>
        /// Unregisters, clears the layout-built flag and motion, and ends any drag without raising
        /// OnScrollDragEnded.
        /// </summary>
        protected override void OnDisable()
        {
            CanvasUpdateRegistry.UnRegisterCanvasElementForRebuild(this);
            m_HasRebuiltLayout = false;
            m_Velocity = Vector2.zero;
            LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
            m_Dragging = false;
            base.OnDisable();
        }

        /// <summary>
        /// Without content, input handlers and SetDirty do nothing.
        /// </summary>
        public override bool IsActive()
        {
            return base.IsActive() && m_Content != null;
        }

        /// <summary>
        /// Forces a canvas update if the PostLayout Rebuild has not run yet, unless a layout
        /// rebuild is already in progress.
        /// </summary>
        private void EnsureLayoutHasRebuilt()
        {
            if (!m_HasRebuiltLayout && !CanvasUpdateRegistry.IsRebuildingLayout())
                Canvas.ForceUpdateCanvases();
        }

        /// <summary>
        /// Wheel y is inverted so positive scroll moves the content the expected way. A single-axis
        /// subclass folds the larger component onto its axis: a vertical one given (5, -2) becomes
        /// (0, 5). Clamped movement is corrected at once; bounds are updated before and after,
        /// which may add or store items.
        /// </summary>
        public virtual void OnScroll(PointerEventData data)
        {
            if (!IsDragEnabled)
                return;
            if (!IsActive())
                return;
            EnsureLayoutHasRebuilt();
            UpdateBounds();
            var delta = data.scrollDelta;
            delta.y = (-delta.y);

            if (IsVertical() && !IsHorizontal())
            {
                if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
                    delta.y = delta.x;
                delta.x = 0;
            }
            if (IsHorizontal() && !IsVertical())
            {
                if (Mathf.Abs(delta.y) > Mathf.Abs(delta.x))
                    delta.x = delta.y;
                delta.y = 0;
            }

            var position = m_Content.anchoredPosition;
            position += delta*m_ScrollSensitivity;
            if (m_MovementType == MovementType.Clamped)
                position += CalculateOffset(position - m_Content.anchoredPosition);

            SetContentAnchoredPosition(position);
            UpdateBounds();
        }

        /// <summary>
        /// A left press stops inertia and any smooth scroll before a drag can start.
        /// </summary>
        public virtual void OnInitializePotentialDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;

            m_Velocity = Vector2.zero;
            ClearSmoothScroll();
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (!IsDragEnabled)
                return;
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            if (!IsActive())
                return;

            UpdateBounds();

            m_PointerStartLocalCursor = Vector2.zero;
            // The pointer start is stored in viewRect-local space; OnDrag converts with the same
            // rect and camera, so the deltas are comparable.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out m_PointerStartLocalCursor);
            m_ContentStartPosition = m_Content.anchoredPosition;
            m_Dragging = true;
        }

        /// <summary>
        /// Does not check IsDragEnabled, so a drag that began always reaches StopDragging.
        /// </summary>
        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;

            StopDragging();
        }

        private void StopDragging()
        {
            // The callback runs while m_Dragging is still true.
            if (OnScrollDragEnded != null)
                OnScrollDragEnded();
            m_Dragging = false;
        }
        
        /// <summary>
        /// Disabling during a drag ends it at once and raises OnScrollDragEnded.
        /// </summary>
        public void SetDragEnabledForced(bool value)
        {
            IsDragEnabled = value;
            if (m_Dragging && !value)
                StopDragging();
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!IsDragEnabled)
                return;
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            if (!IsActive())
                return;

            Vector2 localCursor;
            // No delta is applied if the pointer cannot be mapped into the view rect.
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out localCursor))
                return;

            UpdateBounds();

            var pointerDelta = localCursor - m_PointerStartLocalCursor;
            // The position is absolute from the drag start; it stays continuous because item
            // compensation also shifts m_ContentStartPosition.
            var position = m_ContentStartPosition + pointerDelta;

            // The counter force moves the content back inside its bounds. In Clamped mode it
            // cancels any overshoot fully; Unrestricted gives zero.
            var countForceOffset = _useDragCounterForce ? CalculateOffset(position - m_Content.anchoredPosition) : Vector2.zero;
            position += countForceOffset;

            // Elastic mode gives back part of the overshoot via RubberDelta, so the content
            // stretches past the edge less than the pointer moves.
            if (m_MovementType == MovementType.Elastic)
            {
                if (countForceOffset.x != 0)
                    position.x = position.x - RubberDelta(countForceOffset.x, m_ViewBounds.size.x);
                if (countForceOffset.y != 0)
                    position.y = position.y - RubberDelta(countForceOffset.y, m_ViewBounds.size.y);
            }

            SetContentAnchoredPosition(position);
        }

        /// <summary>
        /// Sets the anchored position of the content.
        /// </summary>
        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            // Only the enabled axes change. UpdateBounds runs only on a real change, and it may
            // add or store items.
            if (!IsHorizontal())
                position.x = m_Content.anchoredPosition.x;
            if (!IsVertical())
                position.y = m_Content.anchoredPosition.y;

            if (position != m_Content.anchoredPosition)
            {
                m_Content.anchoredPosition = position;
                UpdateBounds();
            }
        }

        /// <summary>
        /// Runs up to 100 passes. Each pass calls UpdateBounds with item updates and goes on while
        /// that changed something or while fewer children than data items exist. Content-bounds
        /// adjustment is skipped while items are missing. It returns true if any pass ran.
        /// </summary>
        private bool UpdateItems()
        {
            var result = false;
            var iterationCount = 0;
            Func<bool> needToUpdateItemsFunc = () => GetVisibleTransformsCount() < GetTotalDataElementsCount();
            var needToUpdateItems = needToUpdateItemsFunc();
            bool isBoundsUpdated;
            while (iterationCount < 100 && ((isBoundsUpdated = UpdateBounds(updateItems: true, updateContentBounds: !needToUpdateItems)) || needToUpdateItems))
            {
                // UpdateBounds changed nothing, yet items are missing. The loop stops if the
                // subclass wants no item at the leading end, or if that end already shows the
                // first or last data item outside a scroll-to.
                if (!isBoundsUpdated && needToUpdateItems)
                {
                    if (IsReverse())
                    {
                        if (!CheckNewItemsConditions(true) || _startItemIndex == 0 && !IsScrollToNow())
                            break;
                    }
                    else if (!CheckNewItemsConditions(false) || _endItemIndex == GetTotalDataElementsCount() - 1 && !IsScrollToNow())
                        break;
                    if (GetVisibleTransformsCount() == GetTotalDataElementsCount() || GetTotalDataElementsCount() == 0)
                        break;
                    var dataElement = !IsReverse()
                        ? GetStartVisibleTransform()
                        : GetEndVisibleTransform();
                    // Without children it seeds from the first data index (last when reversed) and
                    // fills both ends. Otherwise it rebinds the children from one before the first
                    // child (one after the last when reversed) and tries again.
                    if (dataElement == null)
                    {
                        _newItemCandidate = IsReverse() ? GetTotalDataElementsCount() - 1 : 0;
                        UpdateStartItems();
                        UpdateEndItems();
                        UpdateVisibleBoundsIndexes();
                    }
                    else
                    {
                        _newItemCandidate = !IsReverse()
                            ? GetDataIndexOfElement(dataElement) - 1
                            : GetDataIndexOfElement(dataElement) + 1;
                        RecycleElements();
                    }
                }
                result = true;
                needToUpdateItems = needToUpdateItemsFunc();
                iterationCount++;
            }
            return result;
        }

        /// <summary>
        /// Per frame: fill or trim items, then move the content by smooth-scroll velocity,
        /// spring-back or inertia when not dragging, estimate velocity while dragging, and raise
        /// onValueChanged on any change. Unscaled time is used for movement, while the
        /// smooth-scroll curve uses scaled time.
        /// </summary>
        protected virtual void LateUpdate()
        {
            if (!m_Content)
                return;
            EnsureLayoutHasRebuilt();
            var isElementsUpdated = UpdateItems();
            float deltaTime = Time.unscaledDeltaTime;
            Vector2 offset;
            if (IsSmoothScrollingNow())
            {
                offset = GetSmoothScrollOffset(_smoothScrollIndex);
                // The smooth-scroll step becomes a velocity so the inertia code below moves the
                // content; the cap then limits each axis.
                m_Velocity = offset/deltaTime;
                if (_smoothScrollSpeedCurve != null)
                {
                    var elapsedTime = Time.time - _smoothScrollStartTime;
                    SetMaxSmoothScrollSpeed(GetVector(_smoothScrollSpeedCurve.Evaluate(elapsedTime)));
                }
                if (_maxSmoothScrollSpeed != null)
                {
                    if (Math.Abs(m_Velocity.x) > _maxSmoothScrollSpeed.Value.x)
                        m_Velocity.x = Math.Sign(m_Velocity.x)*_maxSmoothScrollSpeed.Value.x;
                    if (Math.Abs(m_Velocity.y) > _maxSmoothScrollSpeed.Value.y)
                        m_Velocity.y = Math.Sign(m_Velocity.y) * _maxSmoothScrollSpeed.Value.y;
                }
            }
            else
            {
                // Without a smooth scroll, the offset is the correction needed to bring the
                // content back inside its bounds.
                offset = CalculateOffset(Vector2.zero);
            }

            if (!m_Dragging)
            {
                // A bounds correction is applied only in frames where UpdateItems changed nothing;
                // any nonzero velocity is processed regardless.
                if (!isElementsUpdated && offset != Vector2.zero || m_Velocity != Vector2.zero)
                {
                    var position = m_Content.anchoredPosition;

                    for (var axis = 0; axis < 2; axis++)
                    {
                        if (m_Velocity[axis] == 0.0f && offset[axis] == 0.0f)
                            continue;

                        var isInertiaPosition = true;
                        // The elastic spring runs only when velocity was not set this frame, the
                        // list is not cyclic, the mode is Elastic and the axis is displaced. It
                        // also needs the first or last data item shown with the subclass still
                        // wanting an item (spacing ignored), or a displacement over max(spacing,
                        // 5).
                        if (!m_SetVelocityInThisFrame && !_isCyclic && m_MovementType == MovementType.Elastic && offset[axis] != 0.0f
                            && (_startItemIndex == 0 && CheckNewItemsConditions(true, includeSpacing: false)
                                || _endItemIndex == GetTotalDataElementsCount() - 1 && CheckNewItemsConditions(false, includeSpacing: false)
                                || Mathf.Abs(offset[axis]) > Mathf.Max(GetSpacing(), 5.0f)))
                        {
                            var velocity = m_Velocity[axis];
                            position[axis] = Mathf.SmoothDamp(
                                m_Content.anchoredPosition[axis],
                                m_Content.anchoredPosition[axis] + offset[axis],
                                ref velocity,
                                m_Elasticity, float.PositiveInfinity, deltaTime);
                            m_Velocity[axis] = velocity;
                            isInertiaPosition = false;
                        }
                        if (!isInertiaPosition)
                            continue;

                        if (m_Inertia)
                        {
                            // Exponential decay per second: a rate of 0.135 leaves 13.5% of the
                            // speed after one second. Below 1 unit per second it snaps to 0.
                            m_Velocity[axis] *= Mathf.Pow(m_DecelerationRate, deltaTime);
                            if (Mathf.Abs(m_Velocity[axis]) < 1.0f)
                                m_Velocity[axis] = 0.0f;
                            position[axis] += m_Velocity[axis]*deltaTime;
                        }
                        else
                        {
                            m_Velocity[axis] = 0.0f;
                        }
                    }

                    // The position is written only while some velocity remains; in Clamped mode it
                    // is first pulled back inside the bounds.
                    if (m_Velocity != Vector2.zero)
                    {
                        if (m_MovementType == MovementType.Clamped)
                        {
                            offset = CalculateOffset(position - m_Content.anchoredPosition);
                            position += offset;
                        }

                        SetContentAnchoredPosition(position);
                    }
                }
            }

            if (m_Dragging && m_Inertia)
            {
                // While dragging, velocity follows the frame's movement with lerp factor
                // 10*deltaTime, about 0.17 at 60 fps, which smooths jitter.
                var newVelocity = (m_Content.anchoredPosition - m_PrevPosition)/deltaTime;
                m_Velocity = Vector3.Lerp(m_Velocity, newVelocity, deltaTime*10);
            }

            // Any change in view bounds, content bounds or position since the last snapshot fires
            // onValueChanged once, then takes a new snapshot.
            if (m_ViewBounds != m_PrevViewBounds || m_ContentBounds != m_PrevContentBounds || m_Content.anchoredPosition != m_PrevPosition)
            {
                m_OnValueChanged.Invoke(normalizedPosition);
                UpdatePrevData();
            }

            m_SetVelocityInThisFrame = false;
        }

        /// <summary>
        /// Snapshot used by change detection and by the drag velocity estimate.
        /// </summary>
        private void UpdatePrevData()
        {
            if (m_Content == null)
            {
                m_PrevPosition = Vector2.zero;
            }
            else
            {
                m_PrevPosition = m_Content.anchoredPosition;
            }
            m_PrevViewBounds = m_ViewBounds;
            m_PrevContentBounds = m_ContentBounds;
        }

        public Vector2 normalizedPosition
        {
            get
            {
                return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition);
            }
            set
            {
                SetNormalizedPosition(value.x, 0);
                SetNormalizedPosition(value.y, 1);
            }
        }

        /// <summary>
        /// The full length is estimated as average child width times total, with the virtual left
        /// edge extrapolated from the first child's data index. Example: content 400 wide with 4
        /// children gives 100 each; total 20 gives 2000; start index 5 moves contentMinX back by
        /// 500. When everything fits, it returns 0 or 1; without data, 0.5. Reading it calls
        /// UpdateBounds, which may add or store items.
        /// </summary>
        public float horizontalNormalizedPosition
        {
            get
            {
                UpdateBounds();
                if (GetTotalDataElementsCount() > 0)
                {
                    var elementSize = m_ContentBounds.size.x/GetVisibleTransformsCount();
                    var scrollableSize = elementSize*GetTotalDataElementsCount();
                    var contentMinX = m_ContentBounds.min.x - elementSize*(GetStartVisibleIndex());
                    if (scrollableSize <= m_ViewBounds.size.x)
                        return m_ViewBounds.min.x > contentMinX ? 1f : 0f;
                    return (m_ViewBounds.min.x - contentMinX)/(scrollableSize - m_ViewBounds.size.x);
                }
                return 0.5f;
            }
            set
            {
                SetNormalizedPosition(value, 0);
            }
        }

        /// <summary>
        /// Same estimate measured from the top edge, extrapolated upward by the items before the
        /// first child.
        /// </summary>
        public float verticalNormalizedPosition
        {
            get
            {
                UpdateBounds();
                if (GetTotalDataElementsCount() > 0)
                {
                    var elementSize = m_ContentBounds.size.y/GetVisibleTransformsCount();
                    var scrollableSize = elementSize*GetTotalDataElementsCount();
                    var contentMaxY = m_ContentBounds.max.y + elementSize*(GetStartVisibleIndex());
                    if (scrollableSize <= m_ViewBounds.size.y)
                        return contentMaxY > m_ViewBounds.max.y ? 1f : 0f;
                    return (contentMaxY - m_ViewBounds.max.y)/(scrollableSize - m_ViewBounds.size.y);
                }
                return 0.5f;
            }
            set
            {
                SetNormalizedPosition(value, 1);
            }
        }

        /// <summary>
        /// Inverse of the normalized getters. It computes the content localPosition on one axis
        /// that gives value, writes it only when it differs by more than 0.01, and zeroes that
        /// axis's velocity.
        /// </summary>
        private void SetNormalizedPosition(float value, int axis)
        {
            if (GetTotalDataElementsCount() <= 0)
                return;

            EnsureLayoutHasRebuilt();
            UpdateBounds();
            var localPosition = m_Content.localPosition;
            var newLocalPosition = localPosition[axis];
            if (axis == 0)
            {
                var elementSize = m_ContentBounds.size.x / GetVisibleTransformsCount();
                var scrollableSize = elementSize * GetTotalDataElementsCount();
                var contentMinX = m_ContentBounds.min.x - elementSize * GetStartVisibleIndex();
                newLocalPosition += (m_ViewBounds.min.x - value * (scrollableSize - m_ViewBounds.size[axis]) - contentMinX);
            }
            else if (axis == 1)
            {
                var elementSize = m_ContentBounds.size.y / GetVisibleTransformsCount();
                var scrollableSize = elementSize * GetTotalDataElementsCount();
                var contentMaxY = m_ContentBounds.max.y + elementSize * GetStartVisibleIndex();
                newLocalPosition -= (contentMaxY - value * (scrollableSize - m_ViewBounds.size.y) - m_ViewBounds.max.y);
            }

            if (Mathf.Abs(localPosition[axis] - newLocalPosition) > 0.01f)
            {
                localPosition[axis] = newLocalPosition;
                m_Content.localPosition = localPosition;
                m_Velocity[axis] = 0;
                UpdateBounds();
            }
        }

        /// <summary>
        /// Overshoot shrinks nonlinearly and never reaches viewSize. Example: 100 over a 500 view
        /// gives (1 - 1/1.11) * 500 ≈ 49.5.
        /// </summary>
        private static float RubberDelta(float overStretching, float viewSize)
        {
            return (1 - (1 / (Mathf.Abs(overStretching) * 0.55f / viewSize + 1))) * viewSize * Mathf.Sign(overStretching);
        }
        
        /// <summary>
        /// A size change marks the layout for rebuild, which leads to SetLayoutHorizontal and
        /// SetLayoutVertical re-measuring.
        /// </summary>
        protected override void OnRectTransformDimensionsChange()
        {
            SetDirty();
        }

        protected void SetDirty()
        {
            if (!IsActive())
                return;
            LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
        }

        /// <summary>
        /// Also re-registers for Rebuild, so the layout-built flag and the snapshot are refreshed.
        /// </summary>
        protected void SetDirtyCaching()
        {
            if (!IsActive())
                return;
            CanvasUpdateRegistry.RegisterCanvasElementForLayoutRebuild(this);
            LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
        }

        public virtual void CalculateLayoutInputHorizontal() {}
        public virtual void CalculateLayoutInputVertical() {}

        public virtual float minWidth => -1;
        public virtual float preferredWidth => -1;
        public virtual float flexibleWidth { get; private set; }
        public virtual float minHeight => -1;
        public virtual float preferredHeight => -1;
        public virtual float flexibleHeight => -1;
        public virtual int layoutPriority => -1;

        /// <summary>
        /// Layout passes only refresh the cached bounds; items are added or removed later in
        /// LateUpdate.
        /// </summary>
        public virtual void SetLayoutHorizontal()
        {
            m_ViewBounds = GetBounds(viewRect);
            m_ContentBounds = GetBounds(m_Content);
        }
        
        public virtual void SetLayoutVertical()
        {
            m_ViewBounds = GetBounds(viewRect);
            m_ContentBounds = GetBounds(m_Content);
        }

        /// <summary>
        /// Always re-measures the view and content. In play mode with updateItems, it tries the
        /// start end and then the trailing end; any change forces an immediate layout rebuild and a
        /// fresh measurement, and the method returns true.
        /// </summary>
        private bool UpdateBounds(bool updateItems = true, bool updateContentBounds = true)
        {
            var needRebuild = false;

            m_ViewBounds = GetBounds(viewRect);
            m_ContentBounds = GetBounds(m_Content);

            if (m_Content == null)
                return needRebuild;

            if (Application.isPlaying)
            {
                if (updateItems)
                {
                    if (UpdateStartItems())
                    {
                        m_ContentBounds = GetBounds(m_Content);
                        needRebuild = true;
                    }
                    if (UpdateEndItems() || needRebuild)
                    {
                        LayoutRebuilder.ForceRebuildLayoutImmediate(m_Content);
                        m_ContentBounds = GetBounds(m_Content);
                        needRebuild = true;
                    }
                }
            }

            if (!updateContentBounds)
                return needRebuild;

            // Content smaller than the view is widened to the view size about its pivot, so
            // CalculateOffset sees no gap. Example: view 500, content 300, pivot 0 moves the
            // centre by 100, so the left edge stays put.
            var contentSize = m_ContentBounds.size;
            var contentPos = m_ContentBounds.center;
            var excess = m_ViewBounds.size - contentSize;
            if (excess.x > 0)
            {
                contentPos.x -= excess.x*(m_Content.pivot.x - 0.5f);
                contentSize.x = m_ViewBounds.size.x;
            }
            if (excess.y > 0)
            {
                contentPos.y -= excess.y*(m_Content.pivot.y - 0.5f);
                contentSize.y = m_ViewBounds.size.y;
            }

            m_ContentBounds.size = contentSize;
            m_ContentBounds.center = contentPos;

            return needRebuild;
        }

        /// <summary>
        /// Transforms the four world corners into viewRect-local space and returns their
        /// axis-aligned bounds; a null rect gives empty bounds at the origin.
        /// </summary>
        private Bounds GetBounds(RectTransform rectTransform)
        {
            if (rectTransform == null)
                return new Bounds();

            var vMin = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            var vMax = new Vector3(float.MinValue, float.MinValue, float.MinValue);

            var toLocal = viewRect.worldToLocalMatrix;
            rectTransform.GetWorldCorners(m_Corners);

            for (var j = 0; j < 4; j++)
            {
                var v = toLocal.MultiplyPoint3x4(m_Corners[j]);
                vMin = Vector3.Min(v, vMin);
                vMax = Vector3.Max(v, vMax);
            }

            var bounds = new Bounds(vMin, Vector3.zero);
            bounds.Encapsulate(vMax);
            return bounds;
        }

        /// <summary>
        /// Returns the shift that closes a gap between the content (moved by delta) and the view on
        /// the enabled axes. Example: view x from -300 to 300 with content min.x -250 gives -50.
        /// Unrestricted mode returns zero.
        /// </summary>
        private Vector2 CalculateOffset(Vector2 delta)
        {
            var offset = Vector2.zero;
            if (m_MovementType == MovementType.Unrestricted)
                return offset;

            Vector2 min = m_ContentBounds.min;
            Vector2 max = m_ContentBounds.max;

            if (IsHorizontal())
            {
                min.x += delta.x;
                max.x += delta.x;
                if (min.x > m_ViewBounds.min.x)
                    offset.x = m_ViewBounds.min.x - min.x;
                else if (max.x < m_ViewBounds.max.x)
                    offset.x = m_ViewBounds.max.x - max.x;
            }
            if (IsVertical())
            {
                min.y += delta.y;
                max.y += delta.y;
                if (max.y < m_ViewBounds.max.y)
                    offset.y = m_ViewBounds.max.y - max.y;
                else if (min.y > m_ViewBounds.min.y)
                    offset.y = m_ViewBounds.min.y - min.y;
            }

            return offset;
        }
        
        /// <summary>
        /// Once DisableDragCounterForce runs, OnDrag applies no edge correction or rubber band;
        /// nothing in this class turns it back on.
        /// </summary>
        private bool _useDragCounterForce = true;

        public void DisableDragCounterForce()
        {
            _useDragCounterForce = false;
        }

        /// <summary>
        /// Speed along the scroll axis. SetVelocity goes through velocity, so it also suppresses
        /// the elastic spring for the current frame.
        /// </summary>
        public float GetVelocity()
        {
            return GetDimension(velocity);
        }

        public void SetVelocity(float value)
        {
            velocity = GetVector(value);
        }

        /// <summary>
        /// Main-axis length of an item. It is used as the line size for compensation and scroll
        /// estimates.
        /// </summary>
        protected abstract float GetSize(RectTransform item);

        /// <summary>
        /// Projects a vector onto the scroll axis; GetVector is the reverse, building an axis
        /// vector from a scalar.
        /// </summary>
        protected abstract float GetDimension(Vector2 vector);

        protected abstract Vector2 GetVector(float value);

        protected abstract void UpdateContentRectTransform(bool fromInit);

        Transform ICanvasElement.transform
        {
            get { 
                return transform;
            }
        }

        bool ICanvasElement.IsDestroyed()
        {
            return IsDestroyed();
        }

        /// <summary>
        /// Serializable so onValueChanged listeners can be assigned in the inspector.
        /// </summary>
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }
        
        public enum MovementType
        {
            // Unrestricted movement -- can scroll forever
            Unrestricted,
            // Restricted but flexible -- can go past the edges, but springs back in place
            Elastic,
            // Restricted movement where it's not possible to go past the edges
            Clamped,
        }

        public delegate MonoBehaviour RestoreOrCreateElementDelegate(int index);

        public delegate void ScrollDragEnded();

        public delegate void StoreElementDelegate(Transform elementTransform);

        public delegate bool StoreElementNeededDelegate();

        public delegate void InitElementDelegate(Transform elementTransform, int index);

        public delegate int IndexOfElementDelegate(Transform elementTransform);

        public delegate int TotalElementsCountDelegate();
       
    }
}
