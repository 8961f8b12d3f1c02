namespace Sh.UnityUI.Dialogs
{
    /// <summary>
    /// The dialog about a newcomer at the castle's gate; its content is laid out in its prefab.
    /// </summary>
    public class NewUnitInfoDialog : BaseDialog
    {
    }
}
