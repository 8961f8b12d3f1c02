using System.Collections.Generic;
using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// What a chest can give of one kind, shown as the range "min-max"; it is no reward yet, so it
    /// has none to give and merges with nothing.
    /// </summary>
    public abstract class BaseRangedRewardBuilder : IRewardSlotBuilder
    {
        private readonly Reward.Types.Type _type;
        private readonly int _min;
        private readonly int _max;

        protected BaseRangedRewardBuilder(Reward.Types.Type type, int min, int max)
        {
            _type = type;
            _min = min;
            _max = max;
        }

        public virtual Rarity? GetRarity()
        {
            return null;
        }

        public Reward.Types.Type GetRewardType()
        {
            return _type;
        }

        public bool TryMerge(IRewardSlotBuilder builder)
        {
            return false;
        }

        public virtual void Build(BaseRewardSlot slot)
        {
            slot.SetCount(StringUtils.FormatRange(_min, _max));
        }

        public IList<Reward> GetAllRewards()
        {
            return new List<Reward>();
        }
    }
}
