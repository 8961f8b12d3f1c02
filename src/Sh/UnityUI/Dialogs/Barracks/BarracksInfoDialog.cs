namespace Sh.UnityUI.Dialogs.Barracks
{
    /// <summary>
    /// Info dialog of a barracks: its description and its capacity against the top grade's.
    /// </summary>
    public class BarracksInfoDialog : RoomCapacityInfoDialog
    {
    }
}
