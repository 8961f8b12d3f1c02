/*
 * Bottom-content dialog with a purchase button getter and a HideOnPurchase call.
 */
namespace Sh.UnityUI
{
    public interface IPurchaseInfoDialog : IDialogWithBottomContent
    {
        BuyShopGoodEntityButton GetPurchaseButton();
        void HideOnPurchase();
    }
}
