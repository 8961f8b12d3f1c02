/*
 * Automates equipping a unit for one production stat. GetReplaceCandidates walks every slot and
 * values the worn item, counting it as zero when the slot is empty or the item is not production
 * for this stat. For each slot it picks from location storage the highest-value production item of
 * that type for the same stat that passes the unit's restrictions and beats the worn value.
 * TryReplace applies one such pair, either swapping or simply equipping. TryRemoveNotSuitable
 * sends unsuitable worn items back to storage, and CanDoSomething reports whether the location,
 * queue state and stat kind allow any of this.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Restrictions.Context;
using Sh.Settings;
using Sh.Storage;
using Sh.Units;
using Sh.Units.Stats;

namespace Sh.UnityUI
{
	public class WearBestEquipmentController
	{
		private readonly Unit _unit;
		private readonly Sh.Settings.UnitStat _unitStat;
		private readonly EquipmentMainStatType _mainStatType;
		private readonly UnitRestrictionContext _unitContext;

		public WearBestEquipmentController(Unit unit, Sh.Settings.UnitStat unitStat)
		{
			_unit = unit;
			_unitStat = unitStat;
			// Fixed to Production, so only production items are ever proposed.
			_mainStatType = EquipmentMainStatType.Production;
			// Built once and reused for every restriction check on storage items.
			_unitContext = new UnitRestrictionContext(unit);
		}

		public bool CanDoSomething()
		{
			return Game.IsOurNormalLocation() && !_unit.InQueue && UnitStatsHelper.IsProductionStat(_unitStat);
		}

		public void TryReplace(ReplaceData replaceData)
		{
			// A null CurrentEquipment means the slot is empty, so the best item is moved in
			// without a swap.
			if (_unit == null || replaceData == null || replaceData.BestEquipment == null) return;
			if (replaceData.CurrentEquipment != null)
			{
				MoveEquipmentToUnitOperator.Perform(_unit, replaceData.CurrentEquipment, replaceData.BestEquipment);
			}
			else
			{
				MoveEquipmentToUnitOperator.Perform(_unit, replaceData.BestEquipment);
			}			
		}

		public void TryRemoveNotSuitable()
		{
			if (_unit == null) return;
			var allSlots = UnitEquipmentContainer.GetAllSlotTypes();
			foreach (var equipmentType in allSlots)
			{
				var unitEquipment = FindUnitEquipment(equipmentType);
				if (unitEquipment == null) continue;
				var equipment = unitEquipment.StoredEquipmentCandidate;
				if (!IsMainStatSuitable(equipment, _unitStat))
				{
					// Moves the whole stack, by its Count, back to storage.
					MoveEquipmentToStorageOperator.Perform(_unit, unitEquipment, unitEquipment.Count);
				}
			}
		}

		public IEnumerable<ReplaceData> GetReplaceCandidates()
		{
			foreach (var equipmentType in UnitEquipmentContainer.GetAllSlotTypes())
			{
				var unitEquipment = FindUnitEquipment(equipmentType);
				// Example: a slot holding a production item worth 5 for another stat is valued at
				// 0, so any suitable item with a positive value replaces it.
				var unitEquipmentMainStatValue = CalculateMainStatValue(unitEquipment);
				var replaceCandidate = FindReplaceCandidate(equipmentType, unitEquipmentMainStatValue);
				if (replaceCandidate != null)
				{
					// Yielded lazily, so storage is searched again each time the sequence is
					// enumerated.
					yield return new ReplaceData(unitEquipment, replaceCandidate);
				}
			}
		}

		private UnitEquipment FindUnitEquipment(EquipmentType equipmentType)
		{
			// Returns null for an empty slot, which CalculateMainStatValue turns into zero.
			return !_unit.GetEquipmentContainer().HasEquipment(equipmentType)
				? null
				: _unit.GetEquipmentContainer().GetEquipment(equipmentType);
		}
		
		private float CalculateMainStatValue(UnitEquipment unitEquipment)
		{
			var currentEquipmentMainStatValue = 0f;
			if (unitEquipment != null)
			{
				var currentEquipment = unitEquipment.StoredEquipmentCandidate;
				currentEquipmentMainStatValue = currentEquipment.GetMainStat().Type != _mainStatType || !IsMainStatSuitable(currentEquipment, _unitStat) ? 0 : currentEquipment.GetMainStat().GetValue();
			}

			return currentEquipmentMainStatValue;
		}

		private static bool IsMainStatSuitable(StoredEquipment equipment, Sh.Settings.UnitStat unitStat)
		{
			// The cast is guarded by the type check, so only production items can qualify.
			if (equipment.GetMainStat().Type == EquipmentMainStatType.Production)
			{
				var productionMainStat = (MainStatProduction) equipment.GetMainStat();
				if (productionMainStat.Stat == unitStat) return true;
			}

			return false;
		}
		
		private StoredEquipment FindReplaceCandidate(EquipmentType equipmentType, float currentMainStatValue)
		{
			// The strict greater-than keeps an equal-value item from replacing the worn one, and
			// since OrderByDescending is stable, ties among storage items go to the earliest in
			// storage order.
			var bestEquipment = Game.Instance.Location.Storage.Equipments
				.Where(element => 
						element.GetEquipmentType() == equipmentType && 
						element.GetRestrictions().Check(_unitContext) && 
						element.GetMainStat().Type == _mainStatType &&
						IsMainStatSuitable(element, _unitStat)
						&& element.GetMainStat().GetValue() > currentMainStatValue)
				.OrderByDescending(element => element.GetMainStat().GetValue())
				.FirstOrDefault();
			return bestEquipment;
		}

		/// <summary>
		/// Pairs a slot's worn item, null when the slot is empty, with the storage item proposed
		/// for it.
		/// </summary>
		public class ReplaceData
		{
			public readonly UnitEquipment CurrentEquipment;
			public readonly StoredEquipment BestEquipment;

			public ReplaceData(UnitEquipment currentEquipment, StoredEquipment bestEquipment)
			{
				CurrentEquipment = currentEquipment;
				BestEquipment = bestEquipment;
			}
		}
	}
}
