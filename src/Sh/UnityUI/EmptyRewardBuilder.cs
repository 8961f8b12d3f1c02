using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// Builds the tile of a empty reward (see <see cref="BaseRewardSlotBuilder"/>).
    /// </summary>
    public class EmptyRewardBuilder : BaseRewardSlotBuilder
    {
        public EmptyRewardBuilder(Reward reward) : base(reward)
        {
        }
    }
}
