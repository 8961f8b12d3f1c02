/*
 * Pairs a unit with its drop handler and its power. The power is computed once in the constructor
 * with PowerHelper.FromUnit and does not follow later changes to the unit.
 */
using Sh.Units;
using System;
using Sh.Units.Power;

namespace Sh.UnityUI.Dialogs.Crusade.CreateSquad
{
	public class CrusadeUnitManagementItemData
	{
		private readonly Unit _unit;
		private int _power;
		
		private readonly Func<DragItemBase, DragItemBase, bool> _dropAction;
		
		public CrusadeUnitManagementItemData(Units.Unit unit, Func<DragItemBase, DragItemBase, bool> dropAction)
		{
			_unit = unit;
			
			_dropAction = dropAction;
			_power = PowerHelper.FromUnit(unit, false);
		}

		public Units.Unit Unit => _unit;

		public Func<DragItemBase, DragItemBase, bool> DropAction => _dropAction;

		public int Power => _power;
	}
}
