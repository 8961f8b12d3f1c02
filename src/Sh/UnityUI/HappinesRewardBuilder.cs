using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// Builds the tile of a happines reward (see <see cref="BaseRewardSlotBuilder"/>).
    /// </summary>
    public class HappinesRewardBuilder : BaseRewardSlotBuilder
    {
        public HappinesRewardBuilder(Reward reward) : base(reward)
        {
        }
    }
}
