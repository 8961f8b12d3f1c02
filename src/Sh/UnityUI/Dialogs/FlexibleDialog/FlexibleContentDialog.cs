namespace Sh.UnityUI.Dialogs.FlexibleDialog
{
    /// <summary>
    /// A dialog whose content is laid out on its prefab.
    /// </summary>
    public class FlexibleContentDialog : BaseDialog
    {
    }
}
