/*
 * Restriction requiring a unit's base value of one stat, read as an exact integer, to reach a
 * configured minimum; it also exposes its raw data and a localized description keyed by the stat.
 */
using Sh.Restrictions.Context;
using Sh.Settings;
using UnityEngine;

namespace Sh.Restrictions
{
	public class RestrictionUnitStat : BaseRestriction
	{
		private readonly UnitStatRestriction _extension;


		public RestrictionUnitStat (Restriction serialized) : base (serialized)
		{
			_extension = _serialized.GetExtension (UnitStatRestriction.Ext);
		}

		protected override bool InternalCheck (RestrictionContext context)
		{
			var unitContext = context as BaseUnitRestrictionContext;
			// The comparison is inclusive: with RequiredValue 10, a base stat of 10 passes and 9
			// fails.
			return unitContext != null && unitContext.GetUnitStats().GetBase(_extension.Stat).ExactInt() >= _extension.RequiredValue;
		}
	
		public UnitStatRestriction GetData ()
		{
			return _extension;
		}

		public override bool HasDescription ()
		{
			return true;
		}

		public override string GetDescription ()
		{
			return Localization.Get( string.Format("LID.Restriction.UnitStat.{0}", _extension.Stat) );
		}
	}
}
