/*
 * Extends the factory so each created object is placed at the slot for its defence type and
 * reports clicks with its own record.
 */
using System;

namespace Sh.Defence
{
	public class PositionedLocationDefenceObjectFactory : LocationDefenceObjectFactory
	{
		private readonly LocationDefenceDisposition _disposition;
		
		private readonly Action<IDefenceSubtypeRecord> _onClick;
		
		public PositionedLocationDefenceObjectFactory(LocationDefenceDisposition disposition, Action<IDefenceSubtypeRecord> onClick, LocationDefenceObject.PlacementType placementType) : base(placementType)
		{
			_disposition = disposition;
			_onClick = onClick;
		}

		public override ILocationDefenceObject CreateForRecord(IDefenceSubtypeRecord record)
		{
			LocationDefenceObject result = CreateForRecordInternal(record);
			result.PositionTo(_disposition.GetDefenceTypePosition(record.Type.Id));
			// The lambda captures the record, so clicking the object passes that same record to
			// the supplied callback.
			result.SetOnClick(() => _onClick(record));
			return result;
		}
	}
}
