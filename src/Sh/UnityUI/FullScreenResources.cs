/*
 * Keeps resource bars in step with an IResourcesSource. Init subscribes to the source's change
 * event and fills every bar; each later change refills only the bar of that type, animated.
 * SetCollectEffect raises a per-type counter that makes OnResourceChanged skip that bar; each
 * effect's hit or destruction lowers the counter and refreshes the bar itself. Which bars show is
 * recomputed by RefreshVisibility from four fields whenever one of their setters runs.
 * SetAnimateProgressOnStart only affects the first fill if it is called before Init.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.UnityUI.ProgressBars;
using Sh.UnityUI.Screens.BattleMap;
using Sh.VisualEffects;
using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// The row of resource bars at the top of a screen or dialog: each ResourceProgressBar under
    /// it shows the current amount and the limit of its resource in the source, and follows every
    /// change. A bar that waits for a collect effect keeps its old value until the effect arrives.
    /// </summary>
    public class FullScreenResources : MonoBehaviour
    {
        [SerializeField] private RectTransform _firstGrid;
        [SerializeField] private RectTransform _secondGrid;
        [SerializeField] private GameObject _diamondsButton;

        private IResourcesSource _resources;
        /// <summary>
        /// Per resource type, how many collect effects are still in flight; a missing key counts as
        /// zero.
        /// </summary>
        private readonly Dictionary<ResourceType, int> _pendingEffects = new Dictionary<ResourceType, int>();
        /// <summary>
        /// Decides which bars show when no resource is focused; it is never null, because
        /// SetResourcesVisibility falls back to AllResourcesVisibility.Instance.
        /// </summary>
        private IFullScreenResourcesVisibility _visibility = AllResourcesVisibility.Instance;
        private bool _hintsEnabled = true;
        private bool _showInVisit = true;
        private bool _animateProgressOnStart;
        private bool _visible = true;
        /// <summary>
        /// When set, RefreshVisibility shows only the bar of this type, overriding _visibility.
        /// </summary>
        private ResourceType? _focused;

        private IEnumerable<ResourceProgressBar> Bars
        {
            // Looked up again on every use, inactive bars included, so bars hidden by
            // RefreshVisibility still get values and a bar moved to another grid is still found.
            get { return GetComponentsInChildren<ResourceProgressBar>(true); }
        }

        /// <summary>
        /// Bars are filled with or without animation according to _animateProgressOnStart, so
        /// SetAnimateProgressOnStart has to be called before this.
        /// </summary>
        public void Init(IResourcesSource resources, bool horizontalSafeFields)
        {
            _resources = resources;
            _resources.OnResourceChanged += OnResourceChanged;
            foreach (ResourceProgressBar bar in Bars)
            {
                bar.OnTapAction = OnBarTap;
                UpdateBar(bar, _animateProgressOnStart);
            }
            RefreshVisibility();
        }

        /// <summary>
        /// Unsubscribes so the source stops calling OnResourceChanged on a destroyed component.
        /// </summary>
        protected void OnDestroy()
        {
            if (_resources != null)
            {
                _resources.OnResourceChanged -= OnResourceChanged;
            }
        }

        public void ForceUpdateResources()
        {
            foreach (ResourceProgressBar bar in Bars)
            {
                UpdateBar(bar, false);
            }
        }

        public ResourceProgressBar GetProgressBar(ResourceType type)
        {
            // Returns null when no bar of that type sits under this object; every caller in this
            // class checks for that.
            return Bars.FirstOrDefault(bar => bar.ResourceType == type);
        }

        public Vector3 GetResourceIconPosition(ResourceType type)
        {
            ResourceProgressBar bar = GetProgressBar(type);
            if (bar == null)
            {
                // With no bar of that type, the row's own position is used as the target.
                return transform.position;
            }

            RectTransform point = bar.GetResourcePoint();
            return point != null ? point.position : bar.transform.position;
        }

        /// <summary>
        /// The bar of the type waits for the effect to hit (or vanish) before it shows the new
        /// amount.
        /// </summary>
        public void SetCollectEffect(ResourceType type, ResourceCollectEffect effect)
        {
            // Example: two effects in flight raise the count from 0 to 2; the first hit brings it
            // to 1 and refreshes the bar, and the second brings it to 0.
            _pendingEffects[type] = GetPendingEffects(type) + 1;
            effect.OnHitOrDestroyed += () =>
            {
                // Clamped so the count never goes below zero. The effect can fire after this
                // object is gone, and Unity's overloaded comparison makes this != null false once
                // the component is destroyed.
                _pendingEffects[type] = Mathf.Max(GetPendingEffects(type) - 1, 0);
                ResourceProgressBar bar = GetProgressBar(type);
                if (bar != null && this != null)
                {
                    UpdateBar(bar, true);
                    bar.Flash();
                }
            };
        }

        public void MoveDiamondsToFirstGrid()
        {
            ResourceProgressBar diamonds = GetProgressBar(ResourceType.DIAMOND);
            if (diamonds != null && _firstGrid != null)
            {
                // Passing false keeps the bar's local layout values rather than its world
                // position; SetAsFirstSibling then places it first in the grid.
                diamonds.transform.SetParent(_firstGrid, false);
                diamonds.transform.SetAsFirstSibling();
            }
        }

        public void SetGridAnchoredPositionX(float x)
        {
            // Only x changes: each grid keeps its y, and grids that are not assigned are skipped.
            foreach (RectTransform grid in new[] { _firstGrid, _secondGrid })
            {
                if (grid != null)
                {
                    grid.anchoredPosition = new Vector2(x, grid.anchoredPosition.y);
                }
            }
        }

        public void DisableHints()
        {
            // Makes OnBarTap skip the resource hint.
            _hintsEnabled = false;
        }

        public void SetDiamondsButtonVisible(bool visible)
        {
            if (_diamondsButton != null)
            {
                _diamondsButton.SetActive(visible);
            }
        }

        /// <summary>
        /// Leaves only the bar of this resource, which flashes.
        /// </summary>
        public void FocusOnResource(ResourceType type)
        {
            _focused = type;
            RefreshVisibility();
            ResourceProgressBar bar = GetProgressBar(type);
            if (bar != null)
            {
                bar.Flash();
            }
        }

        public void SetResourcesVisibility(IFullScreenResourcesVisibility visibility)
        {
            _visibility = visibility ?? AllResourcesVisibility.Instance;
            RefreshVisibility();
        }

        public void SetVisible(bool visible)
        {
            _visible = visible;
            RefreshVisibility();
        }

        /// <summary>
        /// Whether the bars stay while visiting another player's location.
        /// </summary>
        public void SetShowInVisitNeeded(bool show)
        {
            _showInVisit = show;
            RefreshVisibility();
        }

        public void SetAnimateProgressOnStart(bool animate)
        {
            _animateProgressOnStart = animate;
        }

        private void RefreshVisibility()
        {
            // The row is active only while visible and either allowed in visits or not in a visit
            // location. Example: with DIAMOND focused, every other bar hides even if _visibility
            // would show it.
            gameObject.SetActive(_visible && (_showInVisit || !Game.IsVisitLocation()));
            foreach (ResourceProgressBar bar in Bars)
            {
                bar.gameObject.SetActive(_focused.HasValue ? bar.ResourceType == _focused.Value : _visibility.IsVisible(bar.ResourceType));
            }
        }

        private void OnResourceChanged(ResourceType type)
        {
            ResourceProgressBar bar = GetProgressBar(type);
            // While effects of this type are pending, the bar keeps its old amount so it does not
            // jump before the effect lands; the effect's callback refreshes it instead.
            if (bar != null && GetPendingEffects(type) == 0)
            {
                UpdateBar(bar, true);
            }
        }

        private void UpdateBar(ResourceProgressBar bar, bool animated)
        {
            // Before Init there is no source, so bars are left unchanged.
            if (_resources == null)
            {
                return;
            }

            int current = _resources.Current.Opt(bar.ResourceType, 0);
            int max = _resources.Max.Opt(bar.ResourceType, 0);
            if (animated)
            {
                // Note the argument order: the limit comes before the current amount.
                bar.SetProgressAnimated(max, current);
            }
            else
            {
                bar.SetProgress(max, current);
            }
        }

        private int GetPendingEffects(ResourceType type)
        {
            int count;
            return _pendingEffects.TryGetValue(type, out count) ? count : 0;
        }

        private void OnBarTap(BaseProgressBar bar)
        {
            // The hint needs the nearest GuiBase above the row as its owner; with none, or with
            // hints disabled, a tap does nothing.
            GuiBase owner = GetComponentInParent<GuiBase>();
            if (_hintsEnabled && owner != null)
            {
                ScreenHUD.ShowResourceHint(bar, owner);
            }
        }
    }
}
