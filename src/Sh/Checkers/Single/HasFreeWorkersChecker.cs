/*
 * Passes unless the activity manager reports activity as restricted. Its dialog offers to force
 * the first process for diamonds, with the price refreshed while no worker is free. If a worker
 * frees up before purchase, the success callback runs and the purchase is refused.
 */
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;

namespace Sh.Checkers.Single
{
    public class HasFreeWorkersChecker : SimpleSingleChecker
    {
	    protected override bool InternalCheck()
	    {
		    return !Game.Instance.Location.ActivityManager.ActvityRestricted();
	    }

	    public override string GetNotificationMessage()
	    {
		    return Localization.Get("LID.ForceFirstProcess");
	    }

	    public override bool HasDialog()
	    {
		    return true;
	    }

	    public override void ShowDialog(System.Action successCallback)
	    {
		    BuyForResourceDialog dialog = Main.Instance.GuiManager.ShowDialog<BuyForResourceDialog>();

		    dialog.InitBuyForResource(
			    Localization.Get("LID.ForceFirstProcessLabel"),
			    Localization.Get("LID.ForceFirstProcess"),
			    ResourceType.DIAMOND, Game.Instance.Location.ActivityManager.GetForcePrice(),
			    () =>
			    {
				    // After payment, priority is forced without a second confirmation and the
				    // action continues.
				    Game.Instance.Location.ActivityManager.ForcePriority(withConfirmDialog: false);
				    successCallback?.Invoke();
			    },
			    restoreDialogCallback: null,
			    purchaseAvaialbleChecker: () =>
			    {
				    // Purchase is allowed only while no worker is free. Otherwise the action
				    // continues directly and false blocks the purchase.
				    if (HasNoFreeWorkers())
				    {
					    return true;
				    }
				    else
				    {
					    successCallback?.Invoke();
					    return false;
				    }
			    });
		    // The scheduled update uses HasNoFreeWorkers as its condition and reads the current
		    // diamond force price each time.
		    dialog.ScheduleUpdatePrice(
			    () => HasNoFreeWorkers(),
			    () => new System.Collections.Generic.KeyValuePair<ResourceType, int>(ResourceType.DIAMOND,
				    Game.Instance.Location.ActivityManager.GetForcePrice()));
	    }

	    private bool HasNoFreeWorkers()
	    {
		    return !Game.Instance.Location.ActivityManager.HasFreeWorkers();
	    }
	}
}
