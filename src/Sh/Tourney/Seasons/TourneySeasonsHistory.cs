/*
 * Holds the list of finished seasons with their leaders, requested from the server at most once
 * until Reset clears it. Process copies the reply, sorts it newest season first and raises
 * Changed. The list stays null until a reply arrives, which is what IsWaitingForResponse reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.Utils;

namespace Sh.Tourney.Seasons
{
    public class TourneySeasonsHistory
    {
        public event Action Changed;
        private bool _historyRequestSent;
        private List<TourneySeasonsHistoryResponse.Types.TourneyWithLeaders> _seasonsHistory;

        public void Reset()
        {
            _seasonsHistory = null;
            if (Changed != null)
            {
                Changed();
            }
        }

        public void Process(TourneySeasonsHistoryResponse response)
        {
            // ToList copies the entries, so the sort does not reorder the response's own list.
            _seasonsHistory = response.FinishedTourneysList.ToList();
            _seasonsHistory.Sort(SortLastToFirst);
            if (Changed != null)
            {
                Changed();
            }
        }

        private static int SortLastToFirst(
            TourneySeasonsHistoryResponse.Types.TourneyWithLeaders a,
            TourneySeasonsHistoryResponse.Types.TourneyWithLeaders b
        )
        {
            // Orders by descending season number: with a=3 and b=5 the result is 2, so season 5
            // comes first.
            return b.SeasonNumber - a.SeasonNumber;
        }

        public void RefreshSeasonsHistoryIfNeeded()
        {
            // Once a history is loaded, no further request is sent until Reset.
            if (_historyRequestSent || _seasonsHistory != null)
            {
                return;
            }
            _historyRequestSent = true;
            TourneyCommands.RequestSeasonsHistory(OnHistoryRequestErrorOrResponse, OnHistoryRequestErrorOrResponse);
        }

        private void OnHistoryRequestErrorOrResponse(object smth)
        {
            _historyRequestSent = false;
        }

        public bool IsWaitingForResponse()
        {
            return _seasonsHistory == null;
        }

        /// <summary>
        /// Null before the first reply or after Reset.
        /// </summary>
        public IEnumerable<TourneySeasonsHistoryResponse.Types.TourneyWithLeaders> GetSortedFromLastToFirst()
        {
            return _seasonsHistory;
        }
    }
}
