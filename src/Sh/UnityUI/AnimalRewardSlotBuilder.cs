using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// Builds the tile of a animal reward (see <see cref="BaseRewardSlotBuilder"/>).
    /// </summary>
    public class AnimalRewardSlotBuilder : BaseRewardSlotBuilder
    {
        public AnimalRewardSlotBuilder(Reward reward) : base(reward)
        {
        }
    }
}
