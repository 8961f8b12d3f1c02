/*
 * Holds one squad slot's state: the unit, which is null when the slot is empty (see IsEmpty), its
 * place, and the drop handler fixed at construction. The unit and the place can be changed later;
 * the drop handler cannot.
 */
using System;

namespace Sh.UnityUI.Dialogs.Crusade.CreateSquad
{
	public class CrusadeSquadUnitCarouselItemData
	{
		private Sh.Units.Unit _unit;
		private int _place;
		
		private readonly Func<DragItemBase, DragItemBase, bool> _dropAction;
		
		public CrusadeSquadUnitCarouselItemData(Units.Unit unit, int place, Func<DragItemBase, DragItemBase, bool> dropAction)
		{
			_unit = unit;
			_place = place;
			_dropAction = dropAction;
		}

		public void SetUnit(Units.Unit unit)
		{
			_unit = unit;
		}

		public void SetPlace(int place)
		{
			_place = place;
		}

		public Units.Unit GetUnit()
		{
			return _unit;
		}

		public int Place()
		{
			return _place;
		}
		
		public bool IsEmpty()
		{
			return _unit == null;
		}

		public Func<DragItemBase, DragItemBase, bool> DropAction => _dropAction;
	}
}
