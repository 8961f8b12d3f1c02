/*
 * Restriction that passes once the configured zone is passed on the session's PvE travel map,
 * ignoring the context; its description inserts the zone's localized title into the serialized
 * text.
 */
using Sh.Settings;
using Sh.Restrictions.Context;

namespace Sh.Restrictions
{
	class RestrictionZoneCompleted : BaseRestriction
	{
		private readonly ZoneCompletedRestriction _extension;

		public RestrictionZoneCompleted (Restriction serialized) : base (serialized)
		{
			_extension = _serialized.GetExtension (ZoneCompletedRestriction.Ext);
		}

		protected override bool InternalCheck (RestrictionContext context)
		{
			return Main.Instance.Session.TravelMap.PvE.IsZonePassed (_extension.ZoneId);
		}

		public override string GetDescription ()
		{
			var description = _serialized.Description;
			var zone = DataHelper.TravelMap.GetZoneById (_extension.ZoneId);
			return Localization.Get (description, Localization.Get (zone.Title));
		}
	}
}
