/*
 * Answers travel-map queries over zones read as an id-keyed table from its section of the shared
 * data reader. Zones are found by id directly. Points are found by scanning each zone's point list
 * in order, so the first zone that holds a point wins.
 */
using Sh.Settings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;


namespace Sh
{
	public class DataHelperTravelMap : IDataHelperElement
	{
		public DataHelperTravelMap()
		{
			_data = MessagesReaderFactory.CreateForRepeatedWithId< TravelZone >( TravelZone.DefaultInstance, 154U );
		}

		public void SetDataReader(LazyCodedInputStreamReader reader)
		{
			_data.SetDataReader( reader );
		}

		public void Clear()
		{
			_data.Clear();
		}

		public TravelZone GetZoneById(int zoneId)
		{
			TravelZone result;
			if ( !_data.TryGetValue( zoneId, out result ) )
			{
				return null;
			}
			return result;
		}

		public IList< TravelZone > GetTravels()
		{
			return _data.GetValues();
		}

		public TravelZone GetTravelZoneFromPoint(TravelPoint point)
		{
			ReadOnlyCollection< TravelZone > values = _data.GetValues();
			for ( int i = 0; i < values.Count; i++ )
			{
				TravelZone travelZone = values[ i ];
				// Matches through the point type's own equality; if no zone holds the point, the
				// result is null.
				if ( travelZone.TravelPointsList.Contains( point ) )
				{
					return travelZone;
				}
			}
			return null;
		}

		public TravelPoint GetTravelPointById(int travelPointId)
		{
			ReadOnlyCollection< TravelZone > values = _data.GetValues();
			for ( int i = 0; i < values.Count; i++ )
			{
				TravelZone travelZone = values[ i ];
				for ( int j = 0; j < travelZone.TravelPointsList.Count; j++ )
				{
					TravelPoint travelPoint = travelZone.TravelPointsList[ j ];
					if ( travelPoint.Id == travelPointId )
					{
						return travelPoint;
					}
				}
			}
			// Unlike the other lookups here, an unknown point id throws instead of returning null.
			throw new ArgumentException( "travelPointId" );
		}

		private readonly IMessagesDictionary< TravelZone > _data;
	}
}
