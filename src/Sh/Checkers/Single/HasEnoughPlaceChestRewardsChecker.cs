/*
 * Decides whether opening a chest could overflow storage by walking the chest's reward pack
 * recursively. An element passes without inspection when it has a non-zero weight, when it is
 * premium-only and premium is inactive, or when it fails its restrictions. A resource reward is
 * measured against storage at its largest possible amount. Every element of a nested pack, whether
 * referenced or inline, must pass. On failure, a yes/no warning lets the player open the chest
 * anyway through the success callback.
 */
using System.Linq;
using Sh.Restrictions;
using Sh.Restrictions.Context;
using Sh.ServerInteraction;
using Sh.Settings;
using static Sh.Settings.Resources.Types;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;

namespace Sh.Checkers.Single
{
    public class HasEnoughPlaceChestRewardsChecker : CachedSingleChecker
    {
		private readonly ResourcesCollection _reward;
        private readonly Chest _chest;

        public HasEnoughPlaceChestRewardsChecker(Chest chest)
	    {
		    _chest = chest;
	    }

		protected override bool InternalCheck()
		{
			RewardPack rewardPack = DataHelper.RewardPacks.GetRewardPack(_chest.RewardPackId).RewardPack;
			var maxCapacity = Game.Instance.Location.OurResources.Max;
			return rewardPack.ElementsList.All(
				rewardElement => CheckRewardElement(rewardElement, maxCapacity));
		}

		/// <summary>
		/// Returns false only when a resource reward, or some element inside a nested pack, fails
		/// the space test. Every skipped element counts as passing.
		/// </summary>
		private static bool CheckRewardElement(RewardElement rewardElement, ResourcesCollection maxCapacity)
		{
			// A weighted element with a non-zero weight passes before its contents are looked at.
			if (rewardElement.HasWeight && rewardElement.Weight != 0)
			{
				return true;
			}

			if (rewardElement.RestrictionsList.Any(r => r.Type == Restriction.Types.Type.PREMIUM) && !Main.Instance.Session.PremiumState.IsPremiumActive())
			{
				return true;
			}

			// An element whose restrictions fail in the simple context passes, so its contents are
			// not measured.
			RestrictionsCollection restrictions = new RestrictionsCollection(rewardElement.RestrictionsList);
			if (!restrictions.Check(RestrictionContext.Simple))
			{
				return true;
			}

			// Any other reward kind falls through to the pack branches. If there is no pack
			// either, it ends at true.
			if (rewardElement.HasReward && rewardElement.Reward.Type == Reward.Types.Type.RESOURCES_REWARD)
			{
				return CheckReward(rewardElement.Reward, maxCapacity);
			}
			else if (rewardElement.HasPackRef)
			{
				// For a referenced pack, each of its elements is checked against the same capacity
				// snapshot.
				ReusableRewardPack rewardPack = DataHelper.RewardPacks.GetRewardPack(rewardElement.PackRef.PackId);
				if (rewardPack.RewardPack.ElementsList.Any(element => !CheckRewardElement(element, maxCapacity)))
				{
					return false;
				}
			}
			else if (rewardElement.HasPack && rewardElement.Pack.ElementsList.Any(element => !CheckRewardElement(element, maxCapacity)))
			{
				return false;
			}

			return true;
		}

	    private static bool CheckReward(Reward reward, ResourcesCollection maxCapacity)
	    {
		    ResourcesReward resourcesReward = reward.GetExtension<ResourcesReward>(ResourcesReward.Ext);
		    foreach (ResourceValue resource in resourcesReward.Resources.ValuesList)
		    {
				// A resource with no capacity entry has no storage limit here and is skipped.
				if (!maxCapacity.Contains(resource.Type))
				{
					continue;
				}
				// A random amount is checked at its upper bound, so a 5–20 range is tested as 20.
				// Each resource is tested on its own and is not summed with the others.
				int count = resource.HasValueRandom ? resource.ValueRandom.Max : resource.Value;
				if (!Game.Instance.Location.OurResources.HasEnoughPlaceForAllResources(new ResourcesCollection(resource.Type, count)))
				{
					return false;
				}
			}

		    return true;
	    }

		public override string GetNotificationMessage()
	    {
		    return Localization.Get("LID.Chest.Open.Warining");
	    }

	    public override void ShowDialog(System.Action successCallback)
	    {
		    SimpleDialog dialog = Main.Instance.GuiManager.ShowDialog<SimpleDialog>();
			dialog.InitYesNoDialog(
				Localization.Get("LID.Attention"), Localization.Get("LID.Chest.Open.Warining"),
				Localization.Get("LID.Yes"), Localization.Get("LID.No"));
		    // Only Yes hides the dialog and continues. No takes no action in this handler.
		    dialog.OnYesNo = value =>
		    {
			    if (value)
			    {
				    dialog.Hide(true);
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
