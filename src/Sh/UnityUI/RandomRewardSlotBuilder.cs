using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// Builds the tile of a random reward (see <see cref="BaseRewardSlotBuilder"/>).
    /// </summary>
    public class RandomRewardSlotBuilder : BaseRewardSlotBuilder
    {
        public RandomRewardSlotBuilder(Reward reward) : base(reward)
        {
        }
    }
}
