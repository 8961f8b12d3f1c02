namespace Sh.UnityUI.Dialogs
{
    /// <summary>
    /// Tells that a PvP attack could not start; its text is in the prefab.
    /// </summary>
    public class PvpFailDialog : BaseDialog
    {
    }
}
