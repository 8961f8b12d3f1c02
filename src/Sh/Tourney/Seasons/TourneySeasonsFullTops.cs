/*
 * Keeps one full-top record per season number, created on first access. Process routes a top reply
 * into the matching record, then raises Changed with that season number; records are never
 * removed.
 */
using System;
using System.Collections.Generic;
using Sh.ServerInteraction;
namespace Sh.Tourney.Seasons
{
    public class TourneySeasonsFullTops
    {
        private readonly Dictionary<int, TourneySeasonFullTopRecord> _fullTops =
            new Dictionary<int, TourneySeasonFullTopRecord>();

        public event Action<int> Changed;

        public void Process(TourneySeasonTopResponse concreteData)
        {
            Get(concreteData.SeasonNumber).Update(concreteData);
            if (Changed != null)
            {
                Changed(concreteData.SeasonNumber);
            }
        }

        public void RequestIfNeeded(int seasonNumber)
        {
            Get(seasonNumber).RequestIfNeeded();
        }

        public TourneySeasonFullTopRecord Get(int seasonNumber)
        {
            // Creating the record on demand means a reply for a season never asked about still has
            // a record to fill.
            if (!_fullTops.ContainsKey(seasonNumber))
            {
                _fullTops[seasonNumber] = new TourneySeasonFullTopRecord(seasonNumber);
            }
            return _fullTops[seasonNumber];
        }
    }
}
