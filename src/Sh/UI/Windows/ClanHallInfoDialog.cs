using Sh.UnityUI.Dialogs;

namespace Sh.UI.Windows
{
    /// <summary>
    /// Info dialog of the clan hall: its description and its capacity against the top grade's.
    /// </summary>
    public class ClanHallInfoDialog : RoomCapacityInfoDialog
    {
    }
}
