using Sh.UnityUI.Dialogs;

namespace Sh.UI.Windows
{
    /// <summary>
    /// Upgrade dialog of the clan hall: its capacity now, at the next grade and at the top one.
    /// </summary>
    public class ClanHallUpgradeDialog : ProgressUpgradeRoomDialog
    {
    }
}
