using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// How many items of one rarity a player has.
    /// </summary>
    public class RarityToCount
    {
        public RarityToCount(Rarity rarity, int count)
        {
            Rarity = rarity;
            Count = count;
        }

        public Rarity Rarity { get; private set; }

        public int Count { get; private set; }
    }
}
