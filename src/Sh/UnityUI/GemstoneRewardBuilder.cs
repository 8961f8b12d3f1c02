using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// Builds the tile of a gemstone reward (see <see cref="BaseRewardSlotBuilder"/>).
    /// </summary>
    public class GemstoneRewardBuilder : BaseRewardSlotBuilder
    {
        public GemstoneRewardBuilder(Reward reward) : base(reward)
        {
        }
    }
}
