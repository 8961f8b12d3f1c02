/*
 * Keeps a fixed snapshot of a festival's global progress: every value is set in the constructor
 * and never changes afterwards. The rewards are sorted once, so the last reward's requirement is
 * the maximum progress.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Sh.Settings;

namespace Sh.Festivals.GlobalProgress
{
    /// <summary>
    /// A festival's global progress: the value all players reached, the most it can reach, and
    /// its rewards sorted by the progress they need.
    /// </summary>
    public class FestivalGlobalProgressManager : IFestivalGlobalProgressManager
    {
        private readonly ResourceType _mainResource;
        private readonly ReadOnlyCollection<IFestivalGlobalProgressReward> _rewards;
        private readonly long _currentValue;

        public FestivalGlobalProgressManager(ResourceType mainResource, long currentValue, IEnumerable<IFestivalGlobalProgressReward> rewards)
        {
            _mainResource = mainResource;
            _currentValue = currentValue;
            // The stable sort keeps rewards with equal requirements in their given order. The copy
            // means later changes to the passed sequence do not show here.
            _rewards = rewards.OrderBy(reward => reward.GetRequiredProgress()).ToList().AsReadOnly();
        }

        public long GetMaxValue()
        {
            // Example: rewards needing 100, 250 and 500 give 500, and an empty list gives 0.
            return _rewards.Count > 0 ? _rewards[_rewards.Count - 1].GetRequiredProgress() : 0;
        }

        public long GetCurrentValue()
        {
            return _currentValue;
        }

        public ReadOnlyCollection<IFestivalGlobalProgressReward> GetAllSortedRewards()
        {
            return _rewards;
        }

        public ResourceType GetMainResourceType()
        {
            return _mainResource;
        }
    }
}
