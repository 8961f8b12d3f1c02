using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// Builds the tile of a craft piece reward (see <see cref="BaseRewardSlotBuilder"/>).
    /// </summary>
    public class CraftPieceRewardBuilder : BaseRewardSlotBuilder
    {
        public CraftPieceRewardBuilder(Reward reward) : base(reward)
        {
        }
    }
}
