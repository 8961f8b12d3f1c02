using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// Builds the tile of a daily quest points reward (see <see cref="BaseRewardSlotBuilder"/>).
    /// </summary>
    public class DailyQuestPointsRewardBuilder : BaseRewardSlotBuilder
    {
        public DailyQuestPointsRewardBuilder(Reward reward) : base(reward)
        {
        }
    }
}
