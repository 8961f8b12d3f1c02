namespace Sh.Utils
{
    /// <summary>
    /// The kind of place a slot is shown in, which picks its rarity colours and flash offset.
    /// </summary>
    public enum SlotColorType
    {
        Inventory,
        Reward,
        Craft,
        Quest,
        Resources,
        Text,
        CraftTooltip,
        ChestReward,
        ChestRewardQuestionMark,
        Value,
    }
}
