using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// Builds the tile of a chest reward (see <see cref="BaseRewardSlotBuilder"/>).
    /// </summary>
    public class ChestRewardBuilder : BaseRewardSlotBuilder
    {
        public ChestRewardBuilder(Reward reward) : base(reward)
        {
        }
    }
}
