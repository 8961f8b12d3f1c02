/*
 * Checks whether rewarded resources would fit into storage, testing each resource that has a
 * capacity entry separately. On failure, a yes/no overflow warning lets the player accept, which
 * calls AddThisToCache and then the success callback.
 */
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;

namespace Sh.Checkers.Single
{
    public class HasEnoughPlaceForRewardsChecker : CachedSingleChecker
    {
		private readonly ResourcesCollection _reward;

	    public HasEnoughPlaceForRewardsChecker(ResourcesCollection rewardedResources)
	    {
		    _reward = rewardedResources;
	    }

		protected override bool InternalCheck()
	    {
		    ResourcesCollection maxCapacity = Game.Instance.Location.OurResources.Max;
		    bool overflowAllowed = true;
		    foreach (var resource in _reward)
		    {
			    // Resources without a capacity entry are ignored. Each resource is tested alone,
			    // so 50 wood and 30 stone pass if each fits on its own. Once one fails, the &&
			    // stops further space queries.
			    if (maxCapacity.Contains(resource.Key))
			    {
				    overflowAllowed = overflowAllowed && Game.Instance.Location.OurResources.HasEnoughPlaceForAllResources(new ResourcesCollection(resource.Key, resource.Value));
			    }
		    }

		    return overflowAllowed;
	    }

	    public override string GetNotificationMessage()
	    {
		    return Localization.Get("LID.TravelInfoDialog.Resources.Overflow");
	    }

	    public override void ShowDialog(System.Action successCallback)
	    {
		    SimpleDialog dialog = Main.Instance.GuiManager.ShowDialog<SimpleDialog>();
			dialog.InitYesNoDialog(
				Localization.Get("LID.Attention"),
				Localization.Get("LID.TravelInfoDialog.Resources.Overflow"),
				Localization.Get("LID.Yes"), Localization.Get("LID.No"));
			dialog.OnYesNo = value =>
			{
				if (value)
				{
					AddThisToCache();
					successCallback();
				}
		    };
		}

	    public override bool HasDialog()
	    {
		    return true;
	    }
	}
}
