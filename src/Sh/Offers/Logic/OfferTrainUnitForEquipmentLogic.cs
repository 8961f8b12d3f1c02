/*
 * Implements IOfferLogic for an offer that raises one base stat of a unit to the value a stored
 * piece of equipment needs. The state extension carries the unit id, the equipment id and the
 * required value; the settings name the checked stat. IsDeadByCustomLogic ends the offer when the
 * unit is gone or unusable, already meets the value, is about to reach it through training, or the
 * equipment is no longer stored. ApplyOnLocation runs immediately after acceptance and raises the
 * stat one point at a time. The class is a lazily created singleton.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Offers.Logic;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Storage;
using Sh.Units;
using Sh.UnityUI.Dialogs.News;
using Sh.UnityUI.Dialogs.News.CustomNews;
using Sh.UnityUI.Offer;
using Sh.Utils.Log;

namespace Sh.Offers.Logic
{
	/// <summary>
	/// Логика предложений типа "Тренировка юнита под проверку вещи"
	/// </summary>
	public class OfferTrainUnitForEquipmentLogic : IOfferLogic
	{
		private static OfferTrainUnitForEquipmentLogic _instance;

		private OfferTrainUnitForEquipmentLogic()
		{
		}

		public static OfferTrainUnitForEquipmentLogic Instance => _instance ?? (_instance = new OfferTrainUnitForEquipmentLogic());

		private TrainUnitForEquipmentOfferState GetState(Offer offer)
		{
			return offer.State.GetExtension<TrainUnitForEquipmentOfferState>(TrainUnitForEquipmentOfferState.Ext);
		}

		private Unit GetUnit(Offer offer)
		{
			return Game.Instance.Location.Units.GetUnitById(GetState(offer).UnitId);
		}

		/// <summary>
		/// The filter is lazy and re-reads the state extension for every stored item it checks.
		/// </summary>
		private IEnumerable<StoredEquipment> GetItems(Offer offer)
		{
			return Game.Instance.Location.Storage.Equipments.Where(
				item => item.GetItemId() == GetState(offer).EquipmentId);
		}

		public bool IsDeadByCustomLogic(Offer offer)
		{
			// Outside the player's own normal location, the unit and storage are not checked and
			// the offer stays alive.
			if (Game.IsNotOurNormalLocation())
			{
				return false;
			}

			TrainUnitForEquipmentOfferState state = offer.State.GetExtension<TrainUnitForEquipmentOfferState>(TrainUnitForEquipmentOfferState.Ext);

			Unit unit = GetUnit(offer);
			// A missing unit, a queued unit, a child, or a unit being deported ends the offer.
			if (unit == null || unit.InQueue || unit.IsChild() || unit.GetMovement().GetMovementType() == UnitMovementStrategy.Type.DEPORTATION)
			{
				Logger.Log("OfferTrainUnitForEquipmentLogic.IsDeadByCustomLogic no unit or in queue or deported or child");
				return true;
			}

			TrainUnitForEquipmentOffer settings = offer.Settings.GetExtension<TrainUnitForEquipmentOffer>(TrainUnitForEquipmentOffer.Ext);

			ParameterValue target = ParameterValue.Create(DataHelper.StatData, settings.CheckedStat, state.EquipStatValue);

			ParameterValue unitStat = unit.GetStats().GetBase(settings.CheckedStat);

			if (unitStat >= target)
			{
				Logger.Log("OfferTrainUnitForEquipmentLogic.IsDeadByCustomLogic unit stat is greater than target");
				return true;
			}

			// The unit is exactly one point short, is training this stat, and can complete its
			// cycle, so training alone will reach the target. For example, stat 9 with target 10.
			if (unitStat.ExactInt() == target.ExactInt() - 1 && unit.IsTraining() && unit.TrainInfo.Stat == settings.CheckedStat && unit.TrainInfo.CanCompeteTrainCycle)
			{
				Logger.Log("OfferTrainUnitForEquipmentLogic.IsDeadByCustomLogic unit is ready to complete training to target stat");
				return true;
			}

			// Once no stored equipment with the state's id remains, the offer is dead.
			return !GetItems(offer).Any();
		}

		public News.INewsMessage CreateNewsMessage(Offer offer, Notification notification, bool offerWasApplied)
		{
			return new OfferUnitMessage(offer, notification, offerWasApplied);
		}

		public void ApplyOnLocation(Offer offer)
		{
			TrainUnitForEquipmentOfferState state = offer.State.GetExtension<TrainUnitForEquipmentOfferState>(TrainUnitForEquipmentOfferState.Ext);

			Unit unit = GetUnit(offer);
			if (unit == null)
			{
				Logger.Error("OfferTrainUnitForEquipmentLogic.ApplyOnLocation no unit");
				return;
			}

			TrainUnitForEquipmentOffer settings = offer.Settings.GetExtension<TrainUnitForEquipmentOffer>(TrainUnitForEquipmentOffer.Ext);

			ParameterValue target = ParameterValue.Create(DataHelper.StatData, settings.CheckedStat, state.EquipStatValue);

			// Adds 1 until the base stat reaches the target, but stops when the rounded stat hits
			// the potential cap. With base 7, target 10 and cap 9, the stat goes 7→8→9, then the
			// loop stops at 9 and logs an error.
			while (unit.GetStats().GetBase(settings.CheckedStat) < target)
			{
				if (unit.GetStats().GetBase(settings.CheckedStat).RoundedInt() >= unit.Potential.Cap)
				{
					Logger.Error("OfferTrainUnitForEquipmentLogic.ApplyOnLocation cap reached");
					break;
				}

				unit.GetStats().DeltaBase(settings.CheckedStat, 1);
			}

			// Training of the same stat is restarted after its base value jumped.
			if (unit.IsTraining() && unit.TrainInfo.Stat == settings.CheckedStat)
			{
				unit.TrainInfo.Restart();
			}
		}

		public IList<Reward> GetRewardsForUi(Offer offer, bool completed)
		{
			// This offer shows no reward entries.
			return new List<Reward>();
		}

		public bool ShouldApplyImmediately()
		{
			return true;
		}

		public void ShowCustomInPage(Offer offer, OfferDescriptionPage page)
		{
			Unit unit = GetUnit(offer);
			// Takes the first matching stored item, or null when none is stored.
			StoredEquipment item = GetItems(offer).FirstOrDefault();
			TrainUnitForEquipmentOfferState state = GetState(offer);
			page.SetUnitForUpgrade(unit, item, state.EquipStatValue, offer.Settings.Display.OfferWindowScheme.DescriptionList);
		}

		public object[] GetOptionalTextParams(Offer offer)
		{
			// The unit's name is the only parameter for the offer text.
			return new string[] { GetUnit(offer).UnitName };
		}

		public void OnCreateOffer(Offer offer)
		{
		}
	}
}
