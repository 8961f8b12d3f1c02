/*
 * Abstract base for one line of chest contents: a reward type plus an amount range that defaults
 * to [1, 1]. Entries of the same kind are combined by TryMerge, which asks the overridable
 * CanMerge and then adds the ranges. Subclasses supply the view, the sort weights, cloning and an
 * optional ranged slot builder.
 */
namespace Sh.Rewards
{
    using Settings;
    using UnityEngine;
    using UnityUI;
    using UnityUI.Dialogs.Components;

    public abstract class BaseChestReward
    {
        public Rewards.Range range;
        /// <summary>
        /// Cached by GetRangedBuilder. CreateRewardSlot builds a fresh builder on each call and
        /// does not use this cache.
        /// </summary>
        private IRewardSlotBuilder _slotBuilder;

        protected BaseChestReward()
        {
            this.range = new Range(1, 1);
        }

        public abstract BaseChestReward Clone();

        public bool TryMerge(BaseChestReward other)
        {
            if (!CanMerge(other))
            {
                return false;
            }

            // Bounds add pairwise: [1, 2] merged with [3, 5] gives [4, 7].
            this.range = this.range + other.range;
            return true;
        }

        public virtual bool CanMerge(BaseChestReward other)
        {
            return other.GetRewardType() == GetRewardType();
        }

        public abstract Reward.Types.Type GetRewardType();

        public override string ToString()
        {
            return GetRewardType() + " " + range;
        }

        public abstract GameObject CreateView(GameObject prefab, bool optional);

        public abstract int GetSortWeight();
        public abstract int GetCrusadeSortWeight();

        public BaseRewardSlot CreateRewardSlot(SlotVisualOptions options)
        {
            var builder = CreateRangedBuilder();
            // A subclass that yields no builder gets no slot, so this can return null.
            return builder != null ? CreateRewardSlot(builder, options) : null;
        }

        protected virtual BaseRewardSlot CreateRewardSlot(IRewardSlotBuilder builder, SlotVisualOptions options)
        {
            return RewardSlotGenerator.CreateSlot(builder, options);
        }

        protected abstract BaseRangedRewardBuilder CreateRangedBuilder();

        public IRewardSlotBuilder GetRangedBuilder()
        {
            return _slotBuilder ?? (_slotBuilder = CreateRangedBuilder());
        }

        public abstract bool ShouldBeSingleLineInChest();
    }
}
