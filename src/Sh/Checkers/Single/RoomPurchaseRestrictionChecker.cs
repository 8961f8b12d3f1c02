/*
 * Wraps a single restriction in a collection and passes when it holds in the simple context. It
 * has no dialog, and ShowDialog throws.
 */
using Sh.Restrictions;
using Sh.Restrictions.Context;
using Sh.Settings;

namespace Sh.Checkers.Single
{
    public class RoomPurchaseRestrictionChecker : SimpleSingleChecker
    {
		private readonly string _descriptionLid;
		private readonly RestrictionsCollection _restrictions;

		public RoomPurchaseRestrictionChecker(Restriction restriction, string descriptionLid)
	    {
		    _descriptionLid = descriptionLid;
		    _restrictions = new RestrictionsCollection(restriction);
	    }

		protected override bool InternalCheck()
	    {
			return _restrictions.Check(RestrictionContext.Simple);
		}

	    public override string GetNotificationMessage()
	    {
		    // An explicit localization id wins. Otherwise the first not-completed description is
		    // used, or an empty string when the result reports completion.
		    if (!string.IsNullOrEmpty(_descriptionLid))
		    {
				return Localization.Get(_descriptionLid);
		    }

		    RestrictionsResult<string> result = _restrictions.CheckOrGetNotCompletedDescriptions(RestrictionContext.Simple);
		    return !result ? System.Linq.Enumerable.First(result.NotCompletedData) : string.Empty;
	    }

	    public override void ShowDialog(System.Action successCalback)
	    {
		    throw new System.NotSupportedException();
	    }

	    public override bool HasDialog()
	    {
		    return false;
	    }
	}
}
