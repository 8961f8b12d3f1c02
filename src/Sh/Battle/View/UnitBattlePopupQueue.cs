/*
 * Records wait in a queue, and Update shows at most one per frame, only once the time set by the
 * last shown one has passed, so popups over a unit come at least the interval apart. Each shown
 * item is anchored at the animator's head position and kept in the list until its Done event, when
 * it is unhooked and returned to the pool. Clear and destroy return every item still in the list
 * at once.
 */
using System.Collections.Generic;
using Sh.Animations;
using Sh.UnityUI.LocationObjectsElements;
using UnityEngine;

namespace Sh.Battle.View
{
    /// <summary>
    /// Shows a unit's popups (damage texts, artifact effects) over its head one after another, at
    /// least the interval apart, and gives each back to the pool when its animation is done.
    /// </summary>
    public class UnitBattlePopupQueue : MonoBehaviour
    {
        private const float DefaultInterval = 0.2f;

        private readonly Queue<IUnitBattlePopupRecord> _records = new Queue<IUnitBattlePopupRecord>();
        private readonly List<UnitBattlePopupItem> _shownItems = new List<UnitBattlePopupItem>();

        private BattleUiEffectsPool _pool;
        private SkeletonAnimationComponent _animator;
        private float _interval;
        private float _nextShowTime;

        public void Init(BattleUiEffectsPool pool, SkeletonAnimationComponent animator, float interval = DefaultInterval)
        {
            _pool = pool;
            _animator = animator;
            _interval = interval;
        }

        public void ShowItem(IUnitBattlePopupRecord record)
        {
            _records.Enqueue(record);
        }

        public void Clear()
        {
            _records.Clear();
            foreach (var item in _shownItems)
            {
                item.Done -= OnItemDone;
                _pool.ReleasePopupItem(item.gameObject);
            }
            _shownItems.Clear();
        }

        private void Update()
        {
            // Before Init gives a pool nothing is shown and queued records wait; _nextShowTime
            // starts at zero, so the first record shows at once.
            if (_pool == null || _records.Count == 0 || Time.time < _nextShowTime)
            {
                return;
            }

            var popup = _pool.GetPopupItem();
            popup.GetAnchoredUiObject().Init(transform, _animator.GetHeadLocalPosition());
            var item = popup.GetComponent();
            item.Init(_records.Dequeue());
            item.Done += OnItemDone;
            _shownItems.Add(item);
            _nextShowTime = Time.time + _interval;
        }

        private void OnItemDone(UnitBattlePopupItem item)
        {
            // The handler is removed first so the item, once back in the pool, no longer calls
            // this queue.
            item.Done -= OnItemDone;
            _shownItems.Remove(item);
            _pool.ReleasePopupItem(item.gameObject);
        }

        private void OnDestroy()
        {
            // Without a pool Init never ran and nothing was shown, so there is nothing to give
            // back.
            if (_pool != null)
            {
                Clear();
            }
        }
    }
}
