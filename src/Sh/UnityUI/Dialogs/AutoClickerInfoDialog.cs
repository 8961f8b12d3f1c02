namespace Sh.UnityUI.Dialogs
{
    /// <summary>
    /// Explains the auto clicker; its texts are on the prefab.
    /// </summary>
    public class AutoClickerInfoDialog : BaseDialog
    {
    }
}
