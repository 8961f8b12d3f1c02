namespace Sh.UnityUI.Dialogs.Components.Rewards
{
    /// <summary>
    /// How a reward slot shows its count.
    /// </summary>
    public enum SlotCounterType
    {
        None,
        FullBottomGolden,
        BottomRightGolden,
    }
}
