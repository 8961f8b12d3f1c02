using System.Collections.Generic;
using Sh.Settings;

namespace Sh.Festivals
{
    /// <summary>
    /// Rewards that running festivals add on top of crusade battles (by opponent index), portal
    /// levels (by level) and tourney places (by throne grade, then place). Cleared on each full
    /// festival resync.
    /// </summary>
    public static class FestivalsAdditionalResources
    {
        public static List<RewardPack> AdditionalCrusadeRewards { get; } = new List<RewardPack>();

        public static Dictionary<int, List<Reward>> AdditionalPortalRewards { get; } = new Dictionary<int, List<Reward>>();

        public static Dictionary<int, Dictionary<int, List<Reward>>> AdditionalTourneyRewards { get; } = new Dictionary<int, Dictionary<int, List<Reward>>>();

        public static void Clear()
        {
            AdditionalCrusadeRewards.Clear();
            AdditionalPortalRewards.Clear();
            AdditionalTourneyRewards.Clear();
        }
    }
}
