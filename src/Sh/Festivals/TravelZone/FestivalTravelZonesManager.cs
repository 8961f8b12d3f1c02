/*
 * Keeps the registered travel-zone providers, at most one per zone id, and a table of festival
 * point wrappers keyed by point id that Init rebuilds from serialized points.
 */
namespace Sh.Festivals.TravelZone
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Collections;
    using ServerInteraction;
    using Utils.Log;
    public class FestivalTravelZonesManager
    {
        private readonly IList<FestivalContentTravelZoneProvider> _activeZones;
        private readonly Dictionary<int, FestivalPointWrapper> _points;

        public FestivalTravelZonesManager()
        {
            _activeZones = new List<FestivalContentTravelZoneProvider>();
            _points = new Dictionary<int, FestivalPointWrapper>();
        }

        public void AddZone(FestivalContentTravelZoneProvider zone)
        {
            //removing old of this type
            for (int i = 0; i < _activeZones.Count; i++)
            {
                FestivalContentTravelZoneProvider activeZone = _activeZones[i];
                if (activeZone.ZoneId == zone.ZoneId)
                {
                    _activeZones.RemoveAt(i);
                    i--;
                }
            }
            _activeZones.Add(zone);
        }

        public IList<FestivalContentTravelZoneProvider> GetFestivalZones()
        {
            // Returns a copy, so callers can change it without touching the registry.
            return _activeZones.ToList();
        }

        public FestivalContentTravelZoneProvider GetFirstAvailable()
        {
            // Returns the earliest remaining registration without checking IsAvailable; null when
            // empty.
            if (_activeZones.Count > 0)
            {
                return _activeZones[0];
            }
            return null;
        }

        public bool HasActive()
        {
            return _activeZones.Count > 0;
        }

        public FestivalPointWrapper GetPoint(int pointId)
        {
            if (_points.ContainsKey(pointId))
            {
                return _points[pointId];
            }

            // A missing id is logged and yields null, so callers have to handle null.
            Logger.Error("Can't find festival point with id" + pointId);

            return null;
        }

        public void Init(ReadOnlyCollection<FestivalPoint> serialized)
        {
            _points.Clear();
            foreach (FestivalPoint festivalPoint in serialized)
            {
                // Dictionary.Add throws if two serialized points share a PointId.
                _points.Add(festivalPoint.PointId, new FestivalPointWrapper(festivalPoint));
            }
        }

        public void Dispose()
        {
            _activeZones.Clear();
            _points.Clear();
        }
    }
}
