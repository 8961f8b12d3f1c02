namespace Sh.UnityUI.Dialogs
{
    /// <summary>
    /// Info dialog of a production room: its description and its capacity against the top grade's.
    /// </summary>
    public class ProductionRoomInfoDialog : RoomCapacityInfoDialog
    {
    }
}
