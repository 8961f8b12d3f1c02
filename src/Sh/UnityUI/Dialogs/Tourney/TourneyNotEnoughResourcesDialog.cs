namespace Sh.UnityUI.Dialogs.Tourney
{
    /// <summary>
    /// Tells that tourney tickets are short for a tourney shop good; its button opens the tickets
    /// purchase.
    /// </summary>
    public class TourneyNotEnoughResourcesDialog : BaseDialog
    {
        public void OnBuyTicketsClicked()
        {
            Hide(false);
            Main.Instance.GuiManager.ShowDialog<BuyTourneyTicketsDialog>().Init(1, null, true);
        }
    }
}
