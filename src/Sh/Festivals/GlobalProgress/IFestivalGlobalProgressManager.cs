/*
 * Reports a festival's shared progress as current and maximum long values, the main resource it
 * counts, and its rewards in sorted order. It also declares a completion callback that carries a
 * progress id.
 */
using System.Collections.ObjectModel;
using Sh.Settings;

namespace Sh.Festivals.GlobalProgress
{
    public delegate void FestivalGlobalProgressCompletedDelegate(int progressId);

    public interface IFestivalGlobalProgressManager
    {
        long GetMaxValue();

        long GetCurrentValue();

        ReadOnlyCollection<IFestivalGlobalProgressReward> GetAllSortedRewards();

        ResourceType GetMainResourceType();
    }
}
