namespace Sh.Rewards
{
    using System.Collections.Generic;
    using Settings;

    /// <summary>
    /// What a reward pack surely gives and what it may give, one merged entry per reward kind.
    /// </summary>
    public class RewardsInfoData
    {
        public readonly List<BaseChestReward> definitelyRewards = new List<BaseChestReward>();
        public readonly List<BaseChestReward> probablyRewards = new List<BaseChestReward>();

        /// <summary>
        /// The element's reward is sure once the element is chosen; equal kinds are merged.
        /// </summary>
        public void AddRewardElement(RewardElement element)
        {
            if (!element.HasReward)
                return;
            var chestRewards = new List<BaseChestReward>();
            RewardsHelper.AddChestRewardsToList(element.Reward, chestRewards);
            foreach (BaseChestReward chestReward in chestRewards)
            {
                Add(definitelyRewards, chestReward);
            }
        }

        private static void Add(List<BaseChestReward> list, BaseChestReward reward)
        {
            foreach (BaseChestReward item in list)
            {
                if (item.TryMerge(reward))
                    return;
            }
            list.Add(reward);
        }

        /// <summary>
        /// The range of the entry of the reward's kind, or an empty range when there is none.
        /// </summary>
        public Range GetRange(bool definitely, BaseChestReward reward)
        {
            foreach (BaseChestReward item in definitely ? definitelyRewards : probablyRewards)
            {
                if (item.CanMerge(reward))
                    return item.range;
            }
            return new Range();
        }
    }
}
