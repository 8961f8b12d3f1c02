namespace Sh.UnityUI.Dialogs
{
    /// <summary>
    /// Info dialog of a training room: its description and its capacity against the top grade's.
    /// </summary>
    public class TrainingRoomInfoDialog : RoomCapacityInfoDialog
    {
    }
}
