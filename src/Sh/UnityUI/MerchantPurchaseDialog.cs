namespace Sh.UnityUI
{
    /// <summary>
    /// A festival merchant's purchase dialog; its merchant art comes from the festival's shop
    /// visual (see MerchantPurchaseDialogPrefabHelper).
    /// </summary>
    public class MerchantPurchaseDialog : BaseDialog
    {
    }
}
