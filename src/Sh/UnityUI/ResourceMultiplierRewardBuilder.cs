/*
 * Reward tile builder with two cases, chosen by its factory methods. CreateSimple makes a
 * resources tile showing "+value xmultiplier". CreateOfferSoulModifier makes a soul modifier tile
 * with an empty count and no rewards. The builder has no rarity and refuses every merge, so each
 * instance keeps a tile of its own.
 */
using System.Collections.Generic;
using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// The extra amount that a resource multiplier adds ("+value", with the multiplier beside it),
    /// or the soul modifier of an offer, which has no amount.
    /// </summary>
    public class ResourceMultiplierRewardBuilder : IRewardSlotBuilder
    {
        private readonly Reward.Types.Type _rewardType;
        private readonly ResourceType _resourceType;
        private readonly int _value;
        private readonly float _multiplier;

        /// <summary>
        /// The constructor is private, so instances only come from the two factory methods.
        /// </summary>
        private ResourceMultiplierRewardBuilder(Reward.Types.Type rewardType, ResourceType resourceType, int value, float multiplier)
        {
            _rewardType = rewardType;
            _resourceType = resourceType;
            _value = value;
            _multiplier = multiplier;
        }

        public static ResourceMultiplierRewardBuilder CreateSimple(ResourceType resourceType, int value, float multiplier)
        {
            return new ResourceMultiplierRewardBuilder(Reward.Types.Type.RESOURCES_REWARD, resourceType, value, multiplier);
        }

        public static ResourceMultiplierRewardBuilder CreateOfferSoulModifier()
        {
            // The value 0 and multiplier 1 are never read, because Build and GetAllRewards only
            // use them for RESOURCES_REWARD.
            return new ResourceMultiplierRewardBuilder(Reward.Types.Type.SOUL_MODIFIER_REWARD, ResourceType.SOUL, 0, 1f);
        }

        public Rarity? GetRarity()
        {
            return null;
        }

        public Reward.Types.Type GetRewardType()
        {
            return _rewardType;
        }

        public bool TryMerge(IRewardSlotBuilder builder)
        {
            return false;
        }

        public void Build(BaseRewardSlot slot)
        {
            // Any other type, here only the soul modifier, gets an empty count, and the slot's
            // icon is left as it was.
            if (_rewardType != Reward.Types.Type.RESOURCES_REWARD)
            {
                slot.SetCount(string.Empty);
                return;
            }
            slot.SetIcon(Main.Instance.SpriteStorages.ResourceIcons.GetQuantityResourceSprite(_resourceType));
            var resourceSlot = slot as ResourceRewardSlot;
            if (resourceSlot != null)
            {
                // A ResourceRewardSlot also stores the type and value, but the plain count it
                // writes is replaced by the line below.
                resourceSlot.Init(_resourceType, _value);
            }
            // Example: a value of 1500 and a multiplier of 1.5 show "+" then FormatInt(1500), then
            // " x" and FormatFloat(1.5).
            slot.SetCount("+" + StringUtils.FormatInt(_value) + " x" + AbilityDescriptionFormatter.FormatFloat(_multiplier));
        }

        public IList<Reward> GetAllRewards()
        {
            return _rewardType == Reward.Types.Type.RESOURCES_REWARD
                ? new List<Reward> { new ResourcesCollection(_resourceType, _value).AsReward() }
                : new List<Reward>();
        }
    }
}
