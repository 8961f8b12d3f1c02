using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// Builds the tile of a voting reward (see <see cref="BaseRewardSlotBuilder"/>).
    /// </summary>
    public class VotingRewardSlotBuilder : BaseRewardSlotBuilder
    {
        public VotingRewardSlotBuilder(Reward reward) : base(reward)
        {
        }
    }
}
