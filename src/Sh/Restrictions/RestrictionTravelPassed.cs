/*
 * Restriction that passes once the configured travel point has been passed on the session's PvE
 * travel map, ignoring the context; its description fills the serialized text with the point's
 * localized title.
 */
using Sh.Restrictions.Context;
using Sh.Settings;

namespace Sh.Restrictions
{
	class RestrictionTravelPassed : BaseRestriction
	{
		private readonly TravelPassedRestriction _extension;

		public RestrictionTravelPassed (Restriction serialized) : base (serialized)
		{
			_extension = _serialized.GetExtension (TravelPassedRestriction.Ext);
		}

		protected override bool InternalCheck (RestrictionContext context)
		{
			return Main.Instance.Session.TravelMap.PvE.IsTravelPointPassed (_extension.TravelPointId);
		}

		public override string GetDescription ()
		{
			var description = _serialized.Description;
			var point = DataHelper.TravelMap.GetTravelPointById (_extension.TravelPointId);
			return Localization.Get (description, Localization.Get (point.Title));
		}
	}
}
