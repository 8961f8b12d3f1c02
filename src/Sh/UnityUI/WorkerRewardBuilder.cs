using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// Builds the tile of a worker reward (see <see cref="BaseRewardSlotBuilder"/>).
    /// </summary>
    public class WorkerRewardBuilder : BaseRewardSlotBuilder
    {
        public WorkerRewardBuilder(Reward reward) : base(reward)
        {
        }
    }
}
