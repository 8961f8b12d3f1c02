using Sh.UnityUI.Dialogs.Chests;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.ClanWars.ClanRewards
{
    /// <summary>
    /// Pool of the open-chest animation slots of the clan reward rows.
    /// </summary>
    public interface IOpenChestSlotsCache
    {
        void StoreOpenChestSlot(ClanOpenChestRewardSlotBehaviour behaviour);

        ClanOpenChestRewardSlotBehaviour RestoreOpenChestSlot(IRewardSlotBuilder builder, Transform parent);
    }
}
