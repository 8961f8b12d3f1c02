using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// Builds the tile of a equipment view reward (see <see cref="BaseRewardSlotBuilder"/>).
    /// </summary>
    public class EquipmentViewRewardBuilder : BaseRewardSlotBuilder
    {
        public EquipmentViewRewardBuilder(Reward reward) : base(reward)
        {
        }
    }
}
