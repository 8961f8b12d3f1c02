/*
 * Builds one tile for one resource kind. TryMerge folds other builders of the same kind into it,
 * so a list of resource rewards shows one summed tile per kind.
 */
using System.Collections.Generic;
using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// One resource kind of a resources reward: its icon and amount. Amounts of the same kind
    /// merge into one tile.
    /// </summary>
    public class ResourceRewardBuilder : IRewardSlotBuilder
    {
        private readonly ResourceType _type;
        /// <summary>
        /// This field is not readonly because TryMerge adds to it.
        /// </summary>
        private int _value;

        public ResourceRewardBuilder(ResourceType type, int value)
        {
            _type = type;
            _value = value;
        }

        public Rarity? GetRarity()
        {
            return null;
        }

        public Reward.Types.Type GetRewardType()
        {
            return Reward.Types.Type.RESOURCES_REWARD;
        }

        public bool TryMerge(IRewardSlotBuilder builder)
        {
            var other = builder as ResourceRewardBuilder;
            // Builders of another class, ResourceMultiplierRewardBuilder included, or of another
            // resource type are refused, and the argument is left unchanged.
            if (other == null || other._type != _type)
            {
                return false;
            }
            // Example: merging a builder of 50 into one of 100 of the same type leaves 150 here.
            // The sum is not checked for int overflow.
            _value += other._value;
            return true;
        }

        public void Build(BaseRewardSlot slot)
        {
            slot.SetIcon(Main.Instance.SpriteStorages.ResourceIcons.GetQuantityResourceSprite(_type));
            var resourceSlot = slot as ResourceRewardSlot;
            if (resourceSlot != null)
            {
                // A ResourceRewardSlot writes its own count in Init; any other slot gets the
                // formatted number directly.
                resourceSlot.Init(_type, _value);
            }
            else
            {
                slot.SetCount(StringUtils.FormatInt(_value));
            }
        }

        public IList<Reward> GetAllRewards()
        {
            return new List<Reward> { new ResourcesCollection(_type, _value).AsReward() };
        }
    }
}
