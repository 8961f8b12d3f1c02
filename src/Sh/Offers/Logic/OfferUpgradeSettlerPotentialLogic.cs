/*
 * Implements IOfferLogic for an offer that raises a settler's potential to a target potential id.
 * The state extension gives the unit id and the settings give the target. The offer ends when the
 * unit is missing, queued, a child or being deported, or already has a potential id at or above
 * the target. ApplyOnLocation runs immediately, repeats those checks, then sets the potential
 * looked up by id. The class is a lazily created singleton.
 */
using System.Collections.Generic;
using Sh.News;
using Sh.Offers.Logic;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Units;
using Sh.UnityUI.Dialogs.News;
using Sh.UnityUI.Dialogs.News.CustomNews;
using Sh.UnityUI.Offer;
using Sh.Utils.Log;

namespace Sh.Offers.Logic
{
	/// <summary>
	/// Логика предложений типа "Повышение потенциала поселенца"
	/// </summary>
	public class OfferUpgradeSettlerPotentialLogic : IOfferLogic
	{
		private static OfferUpgradeSettlerPotentialLogic _instance;

		private OfferUpgradeSettlerPotentialLogic()
		{
		}

		public static OfferUpgradeSettlerPotentialLogic Instance => _instance ?? (_instance = new OfferUpgradeSettlerPotentialLogic());

		public bool IsDeadByCustomLogic(Offer offer)
		{
			// Outside the player's own normal location, the unit cannot be checked, so the offer
			// stays alive.
			if (Game.IsNotOurNormalLocation())
			{
				return false;
			}

			Unit unit = GetUnit(offer);
			if (unit == null || unit.InQueue || unit.IsChild() || unit.GetMovement().GetMovementType() == UnitMovementStrategy.Type.DEPORTATION)
			{
				Logger.Log("OfferUpgradeSettlerPotentialLogic.IsDeadByCustomLogic no unit or in queue or deported or child");
				return true;
			}

			UpgradeSettlerPotentialOffer data = GetSettings(offer);
			// Potential ids are compared as numbers. A unit at id 3 ends the offer for a target of
			// 2 or 3, but not for a target of 4.
			if (unit.Potential.Id >= data.TargetPotentialId)
			{
				Logger.Log("OfferUpgradeSettlerPotentialLogic.IsDeadByCustomLogic unit has changed potential");
				return true;
			}

			return false;
		}

		private UpgradeSettlerPotentialOfferState GetState(Offer offer)
		{
			return offer.State.GetExtension<UpgradeSettlerPotentialOfferState>(UpgradeSettlerPotentialOfferState.Ext);
		}

		private UpgradeSettlerPotentialOffer GetSettings(Offer offer)
		{
			return offer.Settings.GetExtension<UpgradeSettlerPotentialOffer>(UpgradeSettlerPotentialOffer.Ext);
		}

		private Unit GetUnit(Offer offer)
		{
			return Game.Instance.Location.Units.GetUnitById(GetState(offer).UnitId);
		}

		public News.INewsMessage CreateNewsMessage(Offer offer, Notification notification, bool offerWasApplied)
		{
			return new OfferUnitMessage(offer, notification, offerWasApplied);
		}

		public void ApplyOnLocation(Offer offer)
		{
			// Logs an error and does nothing when the death checks hold for the offer.
			if (IsDeadByCustomLogic(offer))
			{
				Logger.Error("OfferUpgradeSettlerPotentialLogic.ApplyOnLocation IsDeadByCustomLogic");
				return;
			}

			Unit unit = GetUnit(offer);
			// An unknown target id logs an error and leaves the unit unchanged.
			Potential potential = DataHelper.GetPotential(GetSettings(offer).TargetPotentialId);
			if (potential == null)
			{
				Logger.Error("OfferUpgradeSettlerPotentialLogic.ApplyOnLocation new potential not found");
				return;
			}

			unit.SetPotential(potential);
		}

		public IList<Reward> GetRewardsForUi(Offer offer, bool completed)
		{
			return new List<Reward>();
		}

		public bool ShouldApplyImmediately()
		{
			return true;
		}

		public void ShowCustomInPage(Offer offer, OfferDescriptionPage page)
		{
			OfferWindowScheme scheme = offer.Settings.Display.OfferWindowScheme;
			Unit unit = GetUnit(offer);
			// The unit's name is inserted into the localized text only when there is exactly one
			// description and a unit; otherwise the raw descriptions are shown.
			if (scheme.DescriptionList.Count != 1 || unit == null)
			{
				Logger.WarningFormat("Wrong potential unit descriptions count or unit is null!");
				page.SetDescription(scheme.DescriptionList);
			}
			else
			{
				page.SetDescription(scheme.DescriptionList, new List<string> { Localization.Get(scheme.DescriptionList[0].Text, unit.UnitName) });
			}

			page.SetUnitForIncreasePotential(unit, GetSettings(offer).TargetPotentialId);
		}

		public object[] GetOptionalTextParams(Offer offer)
		{
			return new object[] { };
		}

		public void OnCreateOffer(Offer offer)
		{

		}
	}
}
