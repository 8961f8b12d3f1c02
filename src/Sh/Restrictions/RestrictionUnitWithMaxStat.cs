/*
 * Restriction on the highest base value of one stat among units at the current game location,
 * which must fall inside a configured inclusive range; the context is ignored.
 */
using System.Linq;
using Sh.Restrictions.Context;
using Sh.Settings;
using Sh.Units;

namespace Sh.Restrictions
{
	public class RestrictionUnitWithMaxStat : BaseRestriction
	{
		private readonly UnitWithMaxStatRestriction _extension;


		public RestrictionUnitWithMaxStat (Restriction serialized) : base (serialized)
		{
			_extension = _serialized.GetExtension (UnitWithMaxStatRestriction.Ext);
		}


		protected override bool InternalCheck (RestrictionContext context)
		{
			if (Game.Instance == null || Game.Instance.Location == null)
				return false;
			
			int max = 0;
			if (!Game.Instance.Location.Units.Empty) {
				// Queued units count as 0 and an empty location keeps max at 0; for range 5 to 10
				// and unit stats 12 and 7, max is 12 and the check fails.
				max = Game.Instance.Location.Units.
					Max (unit => unit.InQueue ? 0 : unit.GetStats ().GetBase (_extension.Stat).ExactInt ());
			}
			return max >= _extension.StatValueRange.Min && max <= _extension.StatValueRange.Max;
		}


		public UnitWithMaxStatRestriction GetData ()
		{
			return _extension;
		}
	}
}
