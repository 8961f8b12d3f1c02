/*
 * Holds a player's tournament cup counts, participation count and (season, place) pairs, and
 * computes the best place and its season once in the constructor.
 */
using System.Collections.Generic;

namespace Sh.UnityUI
{
    public class ProfileTourneyData : IProfileTourneyData
    {
        private readonly int _cup1;
        private readonly int _cup2;
        private readonly int _cup3;
        private readonly int _participationCount;
        private readonly int _bestTournamentPlace;
        private readonly int _bestTournamentSeason;
        private readonly List<KeyValuePair<int, int>> _seasonPlacesList = new List<KeyValuePair<int, int>>();

        public ProfileTourneyData(int cup1, int cup2, int cup3, int participationCount, List<KeyValuePair<int, int>> seasonPlacesList)
        {
            _cup1 = cup1;
            _cup2 = cup2;
            _cup3 = cup3;
            _participationCount = participationCount;
            // The pairs are copied into this object's own list, so later changes to the caller's
            // list don't reach it.
            _seasonPlacesList.AddRange(seasonPlacesList);

            // Both stay 0 when the list is empty or every place is 0.
            _bestTournamentPlace = _bestTournamentSeason = 0;
            var minimal = int.MaxValue;
            foreach (var pair in _seasonPlacesList)
            {
                // Takes the smallest non-zero place, and because of <= a tie goes to the later
                // entry. For example, (1,5),(2,0),(3,5),(4,12) gives season 3 with place 5.
                if (pair.Value <= minimal && pair.Value != 0)
                {
                    minimal = pair.Value;
                    _bestTournamentSeason = pair.Key;
                    _bestTournamentPlace = pair.Value;
                }
            }
        }

        public int Cup1
        {
            get { return _cup1; }
        }

        public int Cup2
        {
            get { return _cup2; }
        }

        public int Cup3
        {
            get { return _cup3; }
        }

        public int ParticipationCount
        {
            get { return _participationCount; }
        }

        public int BestTournamentPlace
        {
            get { return _bestTournamentPlace; }
        }

        public int BestTournamentSeason
        {
            get { return _bestTournamentSeason; }
        }

        public List<KeyValuePair<int, int>> SeasonPlacesList
        {
            get { return _seasonPlacesList; }
        }
    }
}
