using Sh.Settings;

namespace Sh.Clans.ClanResource
{
    /// <summary>
    /// Sort keys of the clan rewards: gemstones first, the rarer the earlier, then resources by
    /// type. Unsupported rewards get 20000 from their helpers and go last.
    /// </summary>
    public static class ClanResourceRewardsOrder
    {
        public static int ForGemstone(Rarity rarity)
        {
            return 1000 - (int) rarity;
        }

        public static int ForResources(ResourceType resourceType)
        {
            return 10000 + (int) resourceType;
        }
    }
}
