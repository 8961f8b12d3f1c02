using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// Builds the tile of a present reward (see <see cref="BaseRewardSlotBuilder"/>).
    /// </summary>
    public class PresentRewardSlotBuilder : BaseRewardSlotBuilder
    {
        public PresentRewardSlotBuilder(Reward reward) : base(reward)
        {
        }
    }
}
