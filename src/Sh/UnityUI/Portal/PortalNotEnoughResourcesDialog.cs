namespace Sh.UnityUI.Portal
{
    /// <summary>
    /// Tells that the portal shop's currency is short; the player earns it in portal battles.
    /// </summary>
    public class PortalNotEnoughResourcesDialog : BaseDialog
    {
        public void OnOkClicked()
        {
            Hide(false);
        }
    }
}
