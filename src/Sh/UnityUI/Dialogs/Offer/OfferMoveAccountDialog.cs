namespace Sh.UnityUI.Dialogs.Offer
{
    /// <summary>
    /// Offers to move the account; its texts are on the prefab.
    /// </summary>
    public class OfferMoveAccountDialog : BaseDialog
    {
    }
}
