/*
 * Restriction that passes when a unit from the context wears at least one item that sits in a
 * listed equipment slot type and belongs to the configured battle class.
 */
using System.Collections.Generic;
using Sh.Restrictions.Context;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh.Restrictions
{
	public class RestrictionUnitBattleClass : BaseRestriction
	{
		private readonly BattleClassType _battleClass;
		private readonly IList<EquipmentType> _slotsToCheck;
		
		public RestrictionUnitBattleClass (Restriction serialized) : base (serialized)
		{
			var extension = serialized.GetExtension (UnitBattleClassRestriction.Ext);
			_battleClass = extension.BattleClass;
			// An empty slot list only logs an error; construction goes on, and no equipment can
			// then match.
			if (extension.EquipmentsSlotsNullOrEmpty) {
				Logger.Error ("Restriction Battle Class not valid! It hasn't any equipment slot to check!");
			}
			_slotsToCheck = extension.EquipmentsSlotsList;
		}

		protected override bool InternalCheck (RestrictionContext context)
		{
			// Like the sex and stat checks, a context of another type fails the check.
			var unitContext = context as BaseUnitRestrictionContext;
			if (unitContext == null) {
				return false;
			}

			foreach (var equipmentEntry in unitContext.GetEquipments ()) {
				var equipment = DataHelper.EquipmentData.GetEquipment (equipmentEntry.EquipmentId);
				// Both conditions must hold for the same item, and the first match ends the scan.
				if (_slotsToCheck.IndexOf (equipment.Type) >= 0
				    && equipment.BattleClass == _battleClass) {
					return true;
				}
			}
			return false;
		}
	}
}
