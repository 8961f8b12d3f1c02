/*
 * Sound ids kept as string fields. AudioSystem resolves and caches by the string value, not the
 * field name, so fields sharing a value play the same entry. Field names and values do not always
 * match, as with the drag item ids.
 */
namespace Sh.Audio
{
  internal static class SoundIds
  {
    /// <summary>
    /// AudioSystem caches by these strings in a Dictionary with the default comparer, so matching
    /// is exact and case-sensitive.
    /// </summary>
    public static readonly string Click = "click";
    public static readonly string UI_StartBuilding = "UI_StartBuilding";
    public static readonly string UI_Click_HumanInfo = "UI_Click_HumanInfo";
    public static readonly string UI_ObstacleRemove = "UI_ObstacleRemove";
    public static readonly string UI_SellItem = "UI_SellItem";
    public static readonly string UI_ChildBirth = "UI_ChildBirth";
    public static readonly string UI_ChildGrow = "UI_ChildGrow";
    public static readonly string UI_DropHuman_Start = "UI_DropHuman_Start";
    public static readonly string UI_DropHuman_End = "UI_DropHuman_End";
    public static readonly string UI_GainClass = "UI_GainClass";
    public static readonly string UI_GainExp = "UI_GainExp";
    public static readonly string UI_GainLevel = "UI_GainLevel";
    public static readonly string UI_Click_Collect = "UI_Click_Collect";
    public static readonly string UI_Click_RoomManaPool_Collect = "UI_Click_RoomManaPool_Collect";
    public static readonly string UI_Click_RoomTreasury_Collect = "UI_Click_RoomTreasury_Collect";
    public static readonly string UI_Click_RoomKitchen_Collect = "UI_Click_RoomKitchen_Collect";
    public static readonly string UI_Click_RoomInk_Collect = "UI_Click_RoomInk_Collect";
    public static readonly string UI_Click_RoomMine_Collect = "UI_Click_RoomMine_Collect";
    public static readonly string UI_Click_RoomLumber_Collect = "UI_Click_RoomLumber_Collect";
    /// <summary>
    /// Const ids, unlike the static readonly ones, can be used as switch case labels and attribute
    /// arguments.
    /// </summary>
    public const string GemstoneRoomCollectDust = "UI_Click_RoomGemstone_collect";
    public static readonly string UI_DropItem_Start = "HC_Drag_ItemStart";
    public static readonly string UI_DropItem_End = "HC_Drag_ItemEnd";
    public static readonly string HC_Get_QuestReward = "HC_Get_QuestReward";
    public static readonly string UI_Battle_Win = "UI_Battle_Win";
    public static readonly string UI_Battle_Lose = "UI_Battle_Lose";
    public static readonly string UI_Get_AchivReward = "UI_Get_AchivReward";
    public const string GemstoneRoomModificationSuccess = "UI_Gemstone_Process_Success";
    public const string GemstoneRoomModificationFail = "UI_Gemstone_Process_Fail";
    /// <summary>
    /// Chest loot ids, one per rarity or slot kind.
    /// </summary>
    public static readonly string Common_Slot_Stub = "UI_ChestLoot_Grey";
    public static readonly string Uncommon_Slot_Stub = "UI_ChestLoot_Green";
    public static readonly string Rare_Slot_Stub = "UI_ChestLoot_Rare";
    public static readonly string Epic_Slot_Stub = "UI_ChestLoot_Epic";
    public static readonly string Legendary_Slot_Stub = "UI_ChestLoot_Legend";
    /// <summary>
    /// Same value as Legendary_Slot_Stub, so both resolve to one cached sound.
    /// </summary>
    public static readonly string Ancient_Slot_Stub = "UI_ChestLoot_Legend";
    public static readonly string Resources_Slot_Stub = "UI_ChestLoot_Resources";
    public const string LotterySpin = "Lottery_Spin";
    public const string LotteryFinish = "Lottery_Finish";
    /// <summary>
    /// Same value as UI_StartBuilding.
    /// </summary>
    public static readonly string Room_Building = "UI_StartBuilding";
    public static readonly string UI_GetTrophy = "UI_GetTrophy";
    public static readonly string UI_Gemstone_Insert = "UI_Gemstone_Insert";
    public const string CollectionCardsDrop = "UI_CollectionCards_Drop";
  }
}
