namespace Sh.UnityUI.Dialogs
{
    /// <summary>
    /// Info dialog of a living room: its description and its capacity against the top grade's.
    /// </summary>
    public class LivingRoomInfoDialog : RoomCapacityInfoDialog
    {
    }
}
