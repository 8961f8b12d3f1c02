namespace Sh.UnityUI.Dialogs
{
    /// <summary>
    /// Upgrade dialog of a workshop: its capacity now, at the next grade and at the top one.
    /// </summary>
    public class WorkshopRoomUpgradeDialog : ProgressUpgradeRoomDialog
    {
    }
}
