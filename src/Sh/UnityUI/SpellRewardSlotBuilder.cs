using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// Builds the tile of a spell reward (see <see cref="BaseRewardSlotBuilder"/>).
    /// </summary>
    public class SpellRewardSlotBuilder : BaseRewardSlotBuilder
    {
        public SpellRewardSlotBuilder(Reward reward) : base(reward)
        {
        }
    }
}
