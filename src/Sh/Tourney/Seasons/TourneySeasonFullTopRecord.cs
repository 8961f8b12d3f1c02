/*
 * Holds the leaders of one season's full top and decides when to request them. RequestIfNeeded
 * sends a request while nothing is loaded, and for the season that the current season state holds
 * it also sends one whenever the interval counter allows. Update stores a reply, restarts that
 * counter and marks the data as loaded.
 */
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.Utils;
namespace Sh.Tourney.Seasons
{
    public class TourneySeasonFullTopRecord
    {
        private readonly int _seasonNumber;
        public readonly SeasonLeadersRecord Leaders;
        private readonly TimeIntervalCounter _refreshCounter = new TimeIntervalCounter(120);
        private bool _requestSent;

        public TourneySeasonFullTopRecord(int seasonNumber)
        {
            _seasonNumber = seasonNumber;
            // The record exists from the start and stays empty until Update, so callers can hold
            // it before any data arrives.
            Leaders = new SeasonLeadersRecord(null);
            DataLoaded = false;
        }

        public bool DataLoaded { get; private set; }
        public void Update(TourneySeasonTopResponse concreteData)
        {
            _refreshCounter.Reset();
            Leaders.Update(new TourneySeasonLeadersWrapper(concreteData.Leaders));
            DataLoaded = true;
        }

        public void RequestIfNeeded()
        {
            if (_requestSent)
            {
                return;
            }
            // Because of the &&, the counter is only checked for the season the current season
            // state holds.
            var shouldRefreshAnyWay =
                Main.Instance.Session.TourneyManager.CurrentSeasonState.IsCurrentOrFinishedSeason(_seasonNumber)
                && _refreshCounter.Check();
            if (DataLoaded && !shouldRefreshAnyWay)
            {
                return;
            }
            _requestSent = true;
            TourneyCommands.RequestSeasonLeaders(_seasonNumber, OnAnyResponseOrError, OnAnyResponseOrError);
        }

        private void OnAnyResponseOrError(object smth)
        {
            _requestSent = false;
        }
    }
}
