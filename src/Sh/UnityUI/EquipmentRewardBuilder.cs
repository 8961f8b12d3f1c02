using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// Builds the tile of a equipment reward (see <see cref="BaseRewardSlotBuilder"/>).
    /// </summary>
    public class EquipmentRewardBuilder : BaseRewardSlotBuilder
    {
        public EquipmentRewardBuilder(Reward reward) : base(reward)
        {
        }
    }
}
