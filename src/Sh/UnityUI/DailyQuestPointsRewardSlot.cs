namespace Sh.UnityUI
{
    /// <summary>
    /// The tile of daily quest points; its prefab shows it.
    /// </summary>
    public class DailyQuestPointsRewardSlot : BaseRewardSlot
    {
    }
}
