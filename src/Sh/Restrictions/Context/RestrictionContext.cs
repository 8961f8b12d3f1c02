using System.Collections.Generic;
using Sh.Units;
using Sh.Units.Stats;

namespace Sh.Restrictions.Context
{
	/// <summary>
	/// What a restriction is checked against; the simple context carries nothing, so only
	/// restrictions on the player's own progress can pass with it.
	/// </summary>
	public class RestrictionContext
	{
		public static readonly RestrictionContext Simple = new RestrictionContext ();

		/// <summary>
		/// A context in which the room's grade is the given one rather than its real grade (as when
		/// a defence is shown for a room grade not yet built).
		/// </summary>
		public static RestrictionContext CreateForOverridenRoomGrade (int roomGrade)
		{
			return new OverridenRoomGradeRestrictionContext (roomGrade);
		}
	}

	public class OverridenRoomGradeRestrictionContext : RestrictionContext
	{
		public int RoomGrade { get; private set; }

		public OverridenRoomGradeRestrictionContext (int roomGrade)
		{
			RoomGrade = roomGrade;
		}
	}

	public abstract class BaseUnitRestrictionContext : RestrictionContext
	{
		public abstract Settings.Sex GetSex ();

		public abstract UnitStats GetUnitStats ();

		public abstract IEnumerable<UnitEquipment> GetEquipments ();
	}

	public class UnitRestrictionContext : BaseUnitRestrictionContext
	{
		public Unit Unit { get; private set; }

		public UnitRestrictionContext (Unit unit)
		{
			Unit = unit;
		}

		public override Settings.Sex GetSex ()
		{
			return Unit.Sex;
		}

		public override UnitStats GetUnitStats ()
		{
			return Unit.GetStats ();
		}

		public override IEnumerable<UnitEquipment> GetEquipments ()
		{
			return Unit.GetEquipmentContainer ();
		}
	}

	public static class UnitRestrictionContextFactory
	{
		public static RestrictionContext Create (Unit unit)
		{
			return new UnitRestrictionContext (unit);
		}
	}
}
