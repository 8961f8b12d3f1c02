/*
 * Builds client-side restriction objects from serialized Restriction data and evaluates them.
 * Create picks the subclass from the serialized type and falls back to an always-false check with
 * a warning. Check runs the subclass's InternalCheck and then applies the Negate flag.
 * Descriptions are localization keys read from the same serialized data, and CheckByCompareType
 * gives subclasses one shared comparison of a value against a required number.
 */
using System.Collections.Generic;
using Sh.Restrictions.Context;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh.Restrictions
{
	/// <summary>
	/// A configured condition that locks or unlocks something. The serialized Negate flag inverts
	/// the concrete check.
	/// </summary>
	public abstract class BaseRestriction
	{
		/// <summary>
		/// The serialized data that every subclass reads its parameters from; it is set once in the
		/// constructor.
		/// </summary>
		protected readonly Restriction _serialized;

		protected BaseRestriction (Restriction serialized)
		{
			_serialized = serialized;
		}

		public static BaseRestriction Create (Restriction serialized)
		{
			switch (serialized.Type) {
			case Restriction.Types.Type.UNIT_STAT:
				return new RestrictionUnitStat (serialized);
			case Restriction.Types.Type.UNIT_SEX:
				return new RestrictionUnitSex (serialized);
			case Restriction.Types.Type.UNIT_WORKING_IN_ROOM:
				return new RestrictionUnitWorkingInRoom (serialized);
			case Restriction.Types.Type.TRAVEL_PASSED:
				return new RestrictionTravelPassed (serialized);
			case Restriction.Types.Type.ZONE_COMPLETED:
				return new RestrictionZoneCompleted (serialized);
			case Restriction.Types.Type.UNIT_WITH_MAX_STAT:
				return new RestrictionUnitWithMaxStat (serialized);
			case Restriction.Types.Type.TIME_SINCE_REGISTRATION:
				return new RestrictionTimeSinceRegistration (serialized);
			case Restriction.Types.Type.UNIT_BATTLE_CLASS:
				return new RestrictionUnitBattleClass (serialized);
			case Restriction.Types.Type.ALWAYS_FALSE:
				return new RestrictionAlwaysFalse (serialized);
			default:
				// No client-side check for this type: it stays locked.
				Logger.WarningFormat ("BaseRestriction.Create unsupported restriction type {0}", serialized.Type);
				return new RestrictionAlwaysFalse (serialized);
			}
		}

		public bool Check (RestrictionContext context)
		{
			// Inequality with Negate works as exclusive or: with Negate false the result is
			// InternalCheck's, and with Negate true it is flipped, so an always-false check with
			// Negate set passes.
			return InternalCheck (context) != _serialized.Negate;
		}

		protected abstract bool InternalCheck (RestrictionContext context);

		public virtual bool HasDescription ()
		{
			return !string.IsNullOrEmpty (_serialized.Description);
		}

		public virtual string GetDescription ()
		{
			return Localization.Get (_serialized.Description);
		}

		public virtual string GetShortDescription ()
		{
			return Localization.Get (_serialized.ShortDescription);
		}

		protected static bool CheckByCompareType (CompareType compareType, int required, int value)
		{
			// The value is the left operand: LESS with required 5 passes for value 3 and fails for
			// 5, and an unknown compare type never passes.
			switch (compareType) {
			case CompareType.EQUAL:
				return value == required;
			case CompareType.LESS:
				return value < required;
			case CompareType.LESS_OR_EQUAL:
				return value <= required;
			case CompareType.MORE:
				return value > required;
			case CompareType.MORE_OR_EQUAL:
				return value >= required;
			default:
				return false;
			}
		}

		private class RestrictionAlwaysFalse : BaseRestriction
		{
			public RestrictionAlwaysFalse (Restriction serialized) : base (serialized)
			{
			}

			protected override bool InternalCheck (RestrictionContext context)
			{
				return false;
			}
		}
	}
}
