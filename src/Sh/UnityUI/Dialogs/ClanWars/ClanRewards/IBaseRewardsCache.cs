using UnityEngine;

namespace Sh.UnityUI.Dialogs.ClanWars.ClanRewards
{
    /// <summary>
    /// Pool of reward slots that the clan reward rows hand back when they are cleared and take
    /// again when they show a reward.
    /// </summary>
    public interface IBaseRewardsCache
    {
        void StoreRewardSlot(BaseRewardSlot slot);

        BaseRewardSlot RestoreRewardSlot(IRewardSlotBuilder builder, Transform parent);
    }
}
