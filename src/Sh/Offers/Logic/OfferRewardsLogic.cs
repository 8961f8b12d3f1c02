/*
 * Implements IOfferLogic for offers that grant a list of rewards and may also grant one reward the
 * player picks from a selection list. Each call reads the RewardsOffer settings extension and the
 * RewardsOfferState state extension. The state holds the fixed rewards, the selectable rewards and
 * the picked index. OnCreateOffer raises OnCreatePremiumOffer for premium-display offers and
 * installs a selection-aware purchase when selectable packs are configured.
 * RememberSelectedRewardIndex stores the pick, which ApplyOnLocation and GetRewardsForUi later
 * read. The class is a lazily created singleton.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Sh.News;
using Sh.Offers.Logic;
using Sh.Rewards;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.Offer;

namespace Sh.Offers.Logic
{
	/// <summary>
	/// Логика выдачи пакетов наград и случайных наград.
	/// </summary>
	public class OfferRewardsLogic : IOfferLogic
	{
		/// <summary>
		/// Created on the first read of Instance; the private constructor keeps it the only
		/// instance.
		/// </summary>
		private static OfferRewardsLogic _instance;

		/// <summary>
		/// Событие создания оффера с наградой премиумом.
		/// </summary>
		public event System.Action<IOffer, PremiumReward> OnCreatePremiumOffer;

		private OfferRewardsLogic()
		{
		}

		public static OfferRewardsLogic Instance => _instance ?? (_instance = new OfferRewardsLogic());

		private static RewardsOffer GetSettingsExt(Offer offer)
		{
			return offer.Settings.GetExtension<RewardsOffer>(RewardsOffer.Ext);
		}

		private static RewardsOfferState GetStateExt(Offer offer)
		{
			return offer.State.GetExtension<RewardsOfferState>(RewardsOfferState.Ext);
		}

		/// <summary>
		/// Returns false for every offer, so this logic never ends an offer by itself.
		/// </summary>
		public bool IsDeadByCustomLogic(Offer offer)
		{
			return false;
		}

		public INewsMessage CreateNewsMessage(Offer offer, Notification notification, bool offerWasApplied)
		{
			return new OfferNewsMessage(offer, notification, offerWasApplied);
		}

		public void ApplyOnLocation(Offer offer)
		{
			RewardsOfferState state = GetStateExt(offer);
			ReadOnlyCollection<Reward> rewards = state.RewardsList;
	
			// When the display replaces a diamond id, a shop good holding that diamond is looked
			// up; only if one is found does each reward get a "got" message and the diamond
			// animation play.
			IShopGoodEntity fakeShopGood = GetDiamondShopGoodToPlayAnimation(offer);
			if (fakeShopGood != null)
			{
				foreach (Reward reward in rewards)
				{
					Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Payment.Got", RewardsHelper.GetLocalizedFullName(reward)));
				}
				
				PaymentCommand.PlayDiamondsAnimation(fakeShopGood, rewards);
			}
			
			// Fixed rewards are granted whether or not the animation ran.
			RewardsManager.GiveWithoutCheck(rewards);

			// The picked reward is granted only when the state has a selection and the settings
			// list selectable packs. For example, SelectedReward 1 with three selectable rewards
			// grants the second one.
			if (state.HasSelectedReward && !GetSettingsExt(offer).SelectableRewardPackIdsNullOrEmpty)
			{
				List<Reward> reward = new List<Reward> {state.SelectionRewardsList[state.SelectedReward]};
				RewardsManager.GiveWithoutCheck(reward);
			}			
		}

		private IShopGoodEntity GetDiamondShopGoodToPlayAnimation(Offer offer)
		{
			if (offer.Settings.Display.HasReplacedDiamondId)
			{
				return DataHelper.Shop.GetShopGoodWithDiamond(offer.Settings.Display.ReplacedDiamondId);
			}
			return null;
		}

		public IList<Reward> GetRewardsForUi(Offer offer, bool completed)
		{
			RewardsOfferState state = GetStateExt(offer);
			// For a completed offer with selectable packs, the picked reward comes first, followed
			// by the fixed rewards. A pick A with fixed rewards B and C gives [A, B, C].
			if (completed && !GetSettingsExt(offer).SelectableRewardPackIdsNullOrEmpty)
			{
				List<Reward> selectableReward = new List<Reward> {state.SelectionRewardsList[state.SelectedReward]};
				selectableReward.AddRange(state.RewardsList);
				return selectableReward;
			}

			// Callers receive the state's ReadOnlyCollection itself through IList, so calling Add
			// on it throws NotSupportedException.
			return offer.State.GetExtension<RewardsOfferState>(RewardsOfferState.Ext).RewardsList;
		}

		public bool ShouldApplyImmediately()
		{
			return false;
		}

		public void ShowCustomInPage(Offer offer, OfferDescriptionPage page)
		{
			OfferWindowScheme scheme = offer.Settings.Display.OfferWindowScheme;
			page.SetDescription(scheme.DescriptionList);

			// For premium-display offers, reward cells are filled only when at least one
			// non-premium reward exists. The filtered list is used only for that count; the page
			// still gets the full list.
			PremiumReward premium = TryExtractPremium(offer);

			if (premium != null)
			{
				List<Reward> rewards = GetRewardsForUi(offer, false)
					.Where(reward => reward.Type != Reward.Types.Type.PREMIUM_REWARD).ToList();

				if (rewards.Count > 0)
				{
					page.SetRewards(GetRewardsForUi(offer, false), scheme.RewardCellsList);
				}
			}
			else
			{
				page.SetRewards(GetRewardsForUi(offer, false), scheme.RewardCellsList);
			}

			// Packs generated after purchase are shown as random items, and only when there is at
			// least one.
			ReadOnlyCollection<int> generatedRewards = GetSettingsExt(offer).RewardPackIdsGeneratedAfterPurchaseList;
			if (generatedRewards.Count > 0)
			{
				page.SetRandomItems(generatedRewards, scheme.RewardCellsList);
			}
		}

		public object[] GetOptionalTextParams(Offer offer)
		{
			return new object[] { };
		}

		/// <summary>
		/// Returns null unless the display scheme is SPECIAL_PREMIUM_DISPLAY. Otherwise it returns
		/// the PremiumReward extension of the first PREMIUM_REWARD among the uncompleted UI
		/// rewards, or null when there is none.
		/// </summary>
		public PremiumReward TryExtractPremium(Offer offer)
		{
			if (offer.Settings.Display.CustomSchemeType != Settings.OfferDisplay.Types.Type.SPECIAL_PREMIUM_DISPLAY)
			{
				return null;
			}

			Reward reward =
				GetRewardsForUi(offer, false).FirstOrDefault(r => r.Type == Reward.Types.Type.PREMIUM_REWARD);
			return reward?.GetExtension<PremiumReward>(PremiumReward.Ext);
		}

		public void OnCreateOffer(Offer offer)
		{
			PremiumReward premium = TryExtractPremium(offer);
			if (premium != null && OnCreatePremiumOffer != null)
			{
				OnCreatePremiumOffer(offer, premium);
			}

			RewardsOffer settings = GetSettingsExt(offer);
			// With selectable packs, the offer's default purchase is replaced so the purchase can
			// work with the selection state.
			if (!settings.SelectableRewardPackIdsNullOrEmpty)
			{
				offer.SetCustomPurchase(new RewardsWithSelectionOfferPurchase(offer, GetStateExt(offer)));
			}
		}

		public void RememberSelectedRewardIndex(Offer offer, int index)
		{
			// The state extension is replaced by a new object that copies both lists and carries
			// the new index; the old state is not mutated.
			RewardsOfferState oldState = GetStateExt(offer);
			offer.State.SetExtension(RewardsOfferState.Ext,
				new RewardsOfferState(oldState.RewardsList, oldState.SelectionRewardsList, index));
		}
	}
}
