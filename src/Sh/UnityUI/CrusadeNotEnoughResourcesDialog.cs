
/*
 * Closes this notice on OK, then tries to have the active CrusadeDialog show its navigation to the
 * crusade.
 */
namespace Sh.UnityUI
{
    public class CrusadeNotEnoughResourcesDialog : BaseDialog
    {
        public void OnOkClick()
        {
            Hide(true);
            Main.Instance.GuiManager.TryPerformActionOnActiveDialog<CrusadeDialog>(dialog => dialog.ShowNavigationToCrusade());
        }
    }
}
