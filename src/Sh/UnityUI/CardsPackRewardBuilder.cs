using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// Builds the tile of a cards pack reward (see <see cref="BaseRewardSlotBuilder"/>).
    /// </summary>
    public class CardsPackRewardBuilder : BaseRewardSlotBuilder
    {
        public CardsPackRewardBuilder(Reward reward) : base(reward)
        {
        }
    }
}
