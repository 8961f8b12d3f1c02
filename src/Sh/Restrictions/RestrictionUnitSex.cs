/*
 * Restriction that passes only for a unit context whose sex equals the configured one; any other
 * context type, or null, fails.
 */
using Sh.Restrictions.Context;
using Sh.Settings;

namespace Sh.Restrictions
{
	class RestrictionUnitSex : BaseRestriction
	{
		private readonly UnitSexRestriction _extension;

		public RestrictionUnitSex (Restriction serialized) : base (serialized)
		{
			_extension = _serialized.GetExtension (UnitSexRestriction.Ext);
		}

		protected override bool InternalCheck (RestrictionContext context)
		{
			var unitContext = context as BaseUnitRestrictionContext;
			return unitContext != null && unitContext.GetSex () == _extension.Sex;
		}
	}
}
