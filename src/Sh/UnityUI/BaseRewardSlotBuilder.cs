using System.Collections.Generic;
using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// A builder for one reward: the tile prefab of the reward's kind shows it as it is, so the
    /// builder only gives the kind and the reward. Builders do not merge unless a subclass says so.
    /// </summary>
    public abstract class BaseRewardSlotBuilder : IRewardSlotBuilder
    {
        private readonly List<Reward> _rewards;

        protected BaseRewardSlotBuilder(Reward reward)
        {
            _rewards = new List<Reward> { reward };
        }

        public virtual Rarity? GetRarity()
        {
            return null;
        }

        public virtual Reward.Types.Type GetRewardType()
        {
            return _rewards[0].Type;
        }

        public virtual bool TryMerge(IRewardSlotBuilder builder)
        {
            return false;
        }

        public virtual void Build(BaseRewardSlot slot)
        {
            slot.SetCount(string.Empty);
        }

        public IList<Reward> GetAllRewards()
        {
            return _rewards;
        }
    }
}
