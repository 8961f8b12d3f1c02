namespace Sh.UnityUI.Dialogs
{
    /// <summary>
    /// The dialog of a child's birth; its content is laid out in its prefab.
    /// </summary>
    public class ChildBornDialog : BaseDialog
    {
    }
}
