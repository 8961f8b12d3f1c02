using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// Builds the tile of a castle customize reward (see <see cref="BaseRewardSlotBuilder"/>).
    /// </summary>
    public class CastleCustomizeRewardBuilder : BaseRewardSlotBuilder
    {
        public CastleCustomizeRewardBuilder(Reward reward) : base(reward)
        {
        }
    }
}
