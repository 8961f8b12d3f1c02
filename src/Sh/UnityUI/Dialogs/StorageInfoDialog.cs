namespace Sh.UnityUI.Dialogs
{
    /// <summary>
    /// Info dialog of a storage (and of rooms with no info dialog of their own): its description and its capacity against the top grade's.
    /// </summary>
    public class StorageInfoDialog : RoomCapacityInfoDialog
    {
    }
}
