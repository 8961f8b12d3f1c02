using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// Builds the tile of a auto clicker reward (see <see cref="BaseRewardSlotBuilder"/>).
    /// </summary>
    public class AutoClickerRewardBuilder : BaseRewardSlotBuilder
    {
        public AutoClickerRewardBuilder(Reward reward) : base(reward)
        {
        }
    }
}
