namespace Sh.UnityUI.Dialogs
{
    /// <summary>
    /// The player's storage (items, chests); its content is laid out in its prefab.
    /// </summary>
    public class StorageDialog : BaseDialog
    {
    }
}
