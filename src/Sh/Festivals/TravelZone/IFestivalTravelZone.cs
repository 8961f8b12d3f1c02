/*
 * Returns the travel zone's visual rewards as a read-only list, given a unique flag.
 */
using System.Collections.ObjectModel;
using Sh.Settings;

namespace Sh.Festivals.TravelZone
{
    public interface IFestivalTravelZone
    {
        ReadOnlyCollection<VisualReward> ExtractRewards(bool unique);
    }
}
