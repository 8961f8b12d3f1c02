using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// Builds the tile of a unit reward (see <see cref="BaseRewardSlotBuilder"/>).
    /// </summary>
    public class UnitRewardBuilder : BaseRewardSlotBuilder
    {
        public UnitRewardBuilder(Reward reward) : base(reward)
        {
        }
    }
}
