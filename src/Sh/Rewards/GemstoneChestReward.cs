/*
 * Wraps a gemstone reward for chest displays. The constructor keeps the reward, its gemstone id
 * and its count as the range, merging needs the same id, and the view labels the range with the
 * reward's localized name. Rarity is looked up from gemstone data on each call.
 */
namespace Sh.Rewards
{
    using Settings;
    using UnityEngine;
    using UnityUI;

    /// <summary>
    /// A gemstone a chest gives, told by its name; the same gemstone merges.
    /// </summary>
    public class GemstoneChestReward : BaseChestReward
    {
        private readonly Reward _reward;
        private readonly int _id;

        public GemstoneChestReward(Reward reward)
        {
            _reward = reward;
            var extension = reward.GetExtension(Sh.ServerInteraction.GemstoneReward.Ext);
            _id = extension.Gemstone.GemstoneId;
            range = new Range(extension.Count);
        }

        public Rarity GetRarity()
        {
            return DataHelper.Gemstones.GetGemstone(_id).Rarity;
        }

        public override BaseChestReward Clone()
        {
            // The constructor resets range to the reward's count, so the current range is copied
            // over it to keep the clone equal to this reward.
            var clone = new GemstoneChestReward(_reward);
            clone.range = range;
            return clone;
        }

        public override bool CanMerge(BaseChestReward other)
        {
            var same = other as GemstoneChestReward;
            // The as-cast gives null for any other reward class, so only another gemstone with the
            // same id is accepted, after the base check.
            return base.CanMerge(other) && same != null && same._id == _id;
        }

        public override Reward.Types.Type GetRewardType()
        {
            return Reward.Types.Type.GEMSTONE_REWARD;
        }

        public override GameObject CreateView(GameObject prefab, bool optional)
        {
            GameObject go = Object.Instantiate(prefab);
            var view = go.GetComponent<ChestRewardWithText>();
            if (view != null)
            {
                view.Init(string.Format("{0} {1}", range.ToDisplayString(), RewardsHelper.GetLocalizedName(_reward)));
            }

            return go;
        }

        public override int GetSortWeight()
        {
            // A fixed weight: every gemstone reward sorts the same, whatever its rarity.
            return 9800;
        }

        public override int GetCrusadeSortWeight()
        {
            return GetSortWeight();
        }

        /// <summary>
        /// No ranged slot: it is shown as its line only.
        /// </summary>
        protected override BaseRangedRewardBuilder CreateRangedBuilder()
        {
            return null;
        }

        public override bool ShouldBeSingleLineInChest()
        {
            return true;
        }
    }
}
