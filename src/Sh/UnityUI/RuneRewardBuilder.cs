using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// Builds the tile of a rune reward (see <see cref="BaseRewardSlotBuilder"/>).
    /// </summary>
    public class RuneRewardBuilder : BaseRewardSlotBuilder
    {
        public RuneRewardBuilder(Reward reward) : base(reward)
        {
        }
    }
}
