namespace Sh.UnityUI
{
    /// <summary>
    /// Confirmation before an equipment view is applied; its texts are on the prefab.
    /// </summary>
    public class ConfirmEquipmentViewDialog : BaseDialog
    {
    }
}
