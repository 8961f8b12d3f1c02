/*
 * Routes reward queries to a helper for each reward type. A fixed table maps ten reward types to
 * one shared helper instance each, GetHelper looks one up, and every public method forwards to it.
 * A reward whose type is missing from the table logs an error and gets a neutral result instead.
 */
namespace Sh.Rewards
{
    using System.Collections.Generic;
    using Helpers;
    using Settings;
    using Logger = Utils.Log.Logger;

    /// <summary>
    /// Hands a reward to the helper of its type: names, chest content, resource lookups.
    /// </summary>
    public static class RewardsHelper
    {
        /// <summary>
        /// Built once when the class initializes, so the same helper object serves every reward of
        /// its type.
        /// </summary>
        private static readonly Dictionary<Reward.Types.Type, IRewardHelper> Helpers = new Dictionary<Reward.Types.Type, IRewardHelper>
        {
            { Reward.Types.Type.RESOURCES_REWARD, new ResourcesRewardHelper() },
            { Reward.Types.Type.HAPPINESS_REWARD, new HappinessRewardHelper() },
            { Reward.Types.Type.PREMIUM_REWARD, new PremiumRewardHelper() },
            { Reward.Types.Type.GEMSTONE_REWARD, new GemstoneRewardHelper() },
            { Reward.Types.Type.RUNE_REWARD, new RuneRewardHelper() },
            { Reward.Types.Type.SPELL_REWARD, new SpellRewardHelper() },
            { Reward.Types.Type.TROPHY_PEDESTAL_REWARD, new PedestalRewardHelper() },
            { Reward.Types.Type.RANDOM_VISUAL_REWARD, new RandomVisualRewardHelper() },
            { Reward.Types.Type.SOUL_MODIFIER_REWARD, new SoulModifierRewardHelper() },
            { Reward.Types.Type.PRESENT_REWARD, new PresentRewardHelper() },
        };

        private static IRewardHelper GetHelper(Reward reward)
        {
            IRewardHelper helper;
            if (Helpers.TryGetValue(reward.Type, out helper))
                return helper;
            Logger.Error("RewardsHelper: no helper for reward type " + reward.Type);
            return null;
        }

        public static string GetLocalizedName(Reward reward)
        {
            IRewardHelper helper = GetHelper(reward);
            // The two name methods differ only in the flag passed to GetName, false here and true
            // for the full name; a missing helper gives an empty string.
            return helper != null ? helper.GetName(reward, false) : string.Empty;
        }

        public static string GetLocalizedFullName(Reward reward)
        {
            IRewardHelper helper = GetHelper(reward);
            return helper != null ? helper.GetName(reward, true) : string.Empty;
        }

        public static bool RewardContainsResources(Reward reward, ResourceType resourceType, bool parseChests)
        {
            IRewardHelper helper = GetHelper(reward);
            // Short-circuiting keeps a missing helper from being called and answers false.
            return helper != null && helper.ContainsResources(reward, resourceType, parseChests);
        }

        public static void AddChestRewardsToList(Reward reward, IList<BaseChestReward> outList)
        {
            IRewardHelper helper = GetHelper(reward);
            if (helper != null)
                helper.AddChestRewardsToList(reward, outList);
        }
    }
}
