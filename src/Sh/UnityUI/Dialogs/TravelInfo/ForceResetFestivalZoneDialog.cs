namespace Sh.UnityUI.Dialogs
{
    /// <summary>
    /// Asks before resetting a festival travel zone early; its text is in the prefab.
    /// </summary>
    public class ForceResetFestivalZoneDialog : BaseDialog
    {
    }
}
