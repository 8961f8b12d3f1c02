using Sh.UnityUI.Dialogs;

namespace Sh.UnityUI
{
    /// <summary>
    /// Upgrade dialog of a storage (or, for a room of another kind shown with it, its units): its capacity now, at the next grade and at the top one.
    /// </summary>
    public class StorageUpgradeDialog : ProgressUpgradeRoomDialog
    {
    }
}
