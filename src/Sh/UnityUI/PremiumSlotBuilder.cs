/*
 * Wraps another reward slot builder for the premium track. Rarity, type, rewards and building all
 * go to the wrapped builder, and the built slot is then made semi-transparent while premium is not
 * active.
 */
using System.Collections.Generic;
using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// A reward of the premium track: built as its own kind, faded while premium is not active.
    /// </summary>
    public class PremiumSlotBuilder : IRewardSlotBuilder
    {
        private readonly IRewardSlotBuilder _builder;
        private readonly bool _isPremiumActive;

        public PremiumSlotBuilder(IRewardSlotBuilder builder, bool isPremiumActive)
        {
            _builder = builder;
            _isPremiumActive = isPremiumActive;
        }

        public Rarity? GetRarity()
        {
            return _builder.GetRarity();
        }

        public Reward.Types.Type GetRewardType()
        {
            return _builder.GetRewardType();
        }

        public bool TryMerge(IRewardSlotBuilder builder)
        {
            var premium = builder as PremiumSlotBuilder;
            // Merges only with another premium wrapper in the same active state, and then only if
            // the wrapped builders merge, so a plain builder never merges with a premium one.
            return premium != null && premium._isPremiumActive == _isPremiumActive && _builder.TryMerge(premium._builder);
        }

        public void Build(BaseRewardSlot slot)
        {
            _builder.Build(slot);
            if (!_isPremiumActive)
            {
                slot.SetSemiTransparent();
            }
        }

        public IList<Reward> GetAllRewards()
        {
            return _builder.GetAllRewards();
        }
    }
}
