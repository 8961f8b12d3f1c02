using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// The player's best tourney place with its season, and the place of each season played, one
    /// line per season.
    /// </summary>
    public class ProfileTourneyPlacesTooltip : BaseTooltip
    {
        [SerializeField] private Text _bestPlace;
        [SerializeField] private Text _places;

        public void Init(IProfileTourneyData data)
        {
            _bestPlace.text = Localization.Get("LID.Profile.Tourney.BestPlace$1$2", data.BestTournamentPlace, data.BestTournamentSeason);
            var lines = new System.Text.StringBuilder();
            foreach (var seasonPlace in data.SeasonPlacesList)
            {
                lines.AppendLine(Localization.Get("LID.Profile.Tourney.SeasonPlace$1$2", seasonPlace.Key, seasonPlace.Value));
            }
            _places.text = lines.ToString();
        }
    }
}
