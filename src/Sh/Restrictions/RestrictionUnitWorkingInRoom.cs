/*
 * Restriction that passes when the context's unit is currently working in the room with the
 * configured id.
 */
using Sh.Restrictions.Context;
using Sh.Settings;

namespace Sh.Restrictions
{
	public class RestrictionUnitWorkingInRoom : BaseRestriction
	{
		private readonly UnitWorkingInRoomRestriction _extension;


		public RestrictionUnitWorkingInRoom (Restriction serialized) : base (serialized)
		{
			_extension = _serialized.GetExtension (UnitWorkingInRoomRestriction.Ext);
		}


		protected override bool InternalCheck (RestrictionContext context)
		{
			// Only UnitRestrictionContext carries a unit; other context types, a null unit, or a
			// unit that is not working all fail before the room is read.
			var unitContext = context as UnitRestrictionContext;
			if (unitContext == null)
				return false;
			
			var unit = unitContext.Unit;
			if (unit == null || !unit.GetWorker ().Working)
				return false;
			
			return unit.GetWorker ().CurrentWorkingRoom.Room.Id == _extension.RoomId;
		}
	}
}
