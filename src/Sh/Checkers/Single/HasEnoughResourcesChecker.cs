/*
 * Checks whether the resources context can pay a price. On failure, its dialog offers to buy the
 * shortfall. ShowDialog stores the success callback, then opens a buy dialog with the missing
 * resources, that callback and the restore callback given at construction.
 */
using Sh.UI;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;

namespace Sh.Checkers.Single
{
    public class HasEnoughResourcesChecker : SimpleSingleChecker
    {
	    private readonly ILocationResourcesContext _context;
	    private readonly ResourcesCollection _price;
	    private readonly System.Action _restoreDialogCallback;
		/// <summary>
		/// Set only by ShowDialog and null until then, so TryShowDialog must run after it.
		/// </summary>
		private System.Action _successCallback;

		public HasEnoughResourcesChecker(ILocationResourcesContext context, ResourcesCollection price,
		                                 System.Action restoreDialogCallback)
	    {
		    _context = context;
		    _price = price;
		    _restoreDialogCallback = restoreDialogCallback;
	    }

	    protected override bool InternalCheck()
	    {
		    return _context.HasEnoughResources(_price);
	    }

	    public override string GetNotificationMessage()
	    {
		    return Localization.Get("LID.Rooms.Purchase.Failed.Resources");
		}

	    public override void ShowDialog(System.Action successCallback)
	    {
		    _successCallback = successCallback;
		    TryShowDialog();
		}

	    private void TryShowDialog()
	    {
		    // The shortfall is recomputed each time the dialog opens, so it reflects the resources
		    // held at that moment.
		    ResourcesCollection insufficientResources = _context.GetInsufficientResources(_price);
		    var dialog = Main.Instance.GuiManager.ShowDialog<BuyForResourceDialog>();
		    dialog.InitBuyResources(_context, insufficientResources, _successCallback, _restoreDialogCallback);
		}

	    public override bool HasDialog()
	    {
		    return true;
	    }
	}
}
