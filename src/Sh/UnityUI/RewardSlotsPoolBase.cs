using System.Collections.Generic;
using Sh.UnityUI.Dialogs.Components;

namespace Sh.UnityUI
{
    /// <summary>
    /// Reuses reward tiles: a released tile waits under its kind and is re-initialised for the
    /// next data of that kind; the worker knows how to read kinds, create, re-init and hide tiles.
    /// </summary>
    public class RewardSlotsPoolBase<TKey, TData>
    {
        public interface IWorker
        {
            TKey GetSlotType(BaseRewardSlot slot);
            TKey GetDataType(TData data);
            void ReinitSlot(BaseRewardSlot slot, TData data, SlotVisualOptions options);
            BaseRewardSlot CreateSlot(TData slotData, SlotVisualOptions options);
            void Release(BaseRewardSlot slot);
        }

        private readonly IWorker _worker;
        private readonly Dictionary<TKey, Queue<BaseRewardSlot>> _released = new Dictionary<TKey, Queue<BaseRewardSlot>>();

        public RewardSlotsPoolBase(IWorker worker)
        {
            _worker = worker;
        }

        /// <summary>
        /// May return null when the worker creates no tile for the data.
        /// </summary>
        public BaseRewardSlot GetOrCreate(TData data, SlotVisualOptions options)
        {
            Queue<BaseRewardSlot> released;
            if (_released.TryGetValue(_worker.GetDataType(data), out released) && released.Count > 0)
            {
                BaseRewardSlot slot = released.Dequeue();
                slot.gameObject.SetActive(true);
                _worker.ReinitSlot(slot, data, options);
                return slot;
            }
            return _worker.CreateSlot(data, options);
        }

        public void DetachFromParentAndRelease(BaseRewardSlot slot)
        {
            slot.transform.SetParent(null, false);
            _worker.Release(slot);
            TKey key = _worker.GetSlotType(slot);
            Queue<BaseRewardSlot> released;
            if (!_released.TryGetValue(key, out released))
            {
                released = new Queue<BaseRewardSlot>();
                _released[key] = released;
            }
            released.Enqueue(slot);
        }
    }
}
