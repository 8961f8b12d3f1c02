using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// Builds the tile of a premium reward (see <see cref="BaseRewardSlotBuilder"/>).
    /// </summary>
    public class PremiumRewardSlotBuilder : BaseRewardSlotBuilder
    {
        public PremiumRewardSlotBuilder(Reward reward) : base(reward)
        {
        }
    }
}
