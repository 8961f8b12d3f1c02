/*
 * Shows the clans of one clan war map in three modes: a short list of names and emblems, a
 * detailed list with ratings, and a ranked results list. Init copies the map's clans, sorts them
 * with ClanData.SortClansByRatings and draws the short view, so it must run before any other call.
 * ToggleDetails switches between the short and detailed views. ShowResultsInfo uses scores from
 * the server once the war is logically finished, and otherwise computes them from the map's
 * points. Every redraw first destroys the rows spawned before, which are tracked in _listElements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Clans;
using Sh.Clans.ClanWars.MapInfo;
using Sh.Data;
using static Sh.ServerInteraction.ClanWarScoresResult.Types;
using static Sh.Settings.ClanWarsSettings.Types;
using Sh.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {
public class ClanWarClanListPanel : MonoBehaviour {
    [SerializeField]
    private ClanNameWithEmblem _clanInfoShortPrefab;
    [SerializeField]
    private ClanWarClanDetailedItem _clanInfoDetailedPrefab;
    [SerializeField]
    private ClanWarClanScoreItem _clanInfoScorePrefab;
    [SerializeField]
    private GameObject _expanderObject;
    [SerializeField]
    private Image _expander;
    [SerializeField]
    private Text _tapInfoLabel;
    [SerializeField]
    private Button _expandShortButton;

    /// <summary>
    /// Holds every row made by the Create*Info methods, so Clear can destroy them before any mode
    /// redraws.
    /// </summary>
    private readonly List<GameObject> _listElements = new List<GameObject>();

    private List<IClanData> _clans;
    /// <summary>
    /// Only tracks short versus detailed; ShowResultsInfo leaves it as it is, so a ToggleDetails
    /// after results flips relative to whichever of the two views was shown last.
    /// </summary>
    private bool _detailedView;
    private ClanWarMapInfo _clanWarMapInfo;

    public void ToggleDetails() {
        if (_detailedView) {
            ShowShortInfo();
        } else {
            ShowDetailedInfo();
        }
    }

    public void Init(ClanWarMapInfo clanWarMapInfo) {
        _clanWarMapInfo = clanWarMapInfo;
        // ToList builds a new list, so the sort below reorders only this panel's copy and not the
        // map info's collection.
        _clans = _clanWarMapInfo.Clans.Values.ToList();
        _clans.Sort(ClanData.SortClansByRatings);
        ShowShortInfo();
    }

    private void ShowShortInfo() {
        _expandShortButton.enabled = true;
        _detailedView = false;
        Clear();
        foreach (var clan in _clans) {
            CreateShortInfo(clan);
        }
        _expanderObject.SetActive(true);
        _tapInfoLabel.gameObject.SetActive(false);
        // Unmirrored expander image in the short view; the detailed view flips it with an x scale
        // of -1.
        _expander.transform.localScale = Vector3.one;
    }

    private void ShowDetailedInfo() {
        _expandShortButton.enabled = false;
        _detailedView = true;
        Clear();
        foreach (var clan in _clans) {
            CreateDetailedInfo(clan, clan.Rating);
        }
        _expanderObject.SetActive(true);
        _tapInfoLabel.gameObject.SetActive(true);
        // AddItemToList appends each row as the last child of this transform, so the hint is moved
        // back below the new rows.
        _tapInfoLabel.transform.SetAsLastSibling();
        _expander.transform.localScale = new Vector3(-1, 1, 1);
    }

    public void ShowResultsInfo() {
        _expandShortButton.enabled = false;
        Clear();
        var scores = GetClanWarScores();
        for (var i = 0; i < scores.Count; ++i) {
            var item = scores[i];
            // Places are 1-based positions in the already ranked list: index 0 becomes place 1.
            var place = i + 1;
            CreateResultInfo(item.Clan, item.GloryScore, place);
        }
        _expanderObject.SetActive(false);
        _tapInfoLabel.gameObject.SetActive(false);
    }

    private List<ClanWarScore> GetClanWarScores() {
        // Before the war is logically finished, scores are computed locally from the map's points;
        // after that, the server's result is used.
        return !_clanWarMapInfo.ClanWarLogicallyFinished()
                   ? CalculateScoresForActiveBattles()
                   : CreateClanWarScoresFromServer();
    }

    private List<ClanWarScore> CreateClanWarScoresFromServer() {
        var scores = new List<ClanWarScore>();
        var sortedServerScores = _clanWarMapInfo.ScoresResult.ScoresList.ToList();
        // Server entries are ordered by ascending Place, and this list order is what
        // ShowResultsInfo turns into the displayed places.
        sortedServerScores.Sort((s1, s2) => s1.Place.CompareTo(s2.Place));
        foreach (var clanScore in sortedServerScores) {
            var clan = _clanWarMapInfo.Clans[clanScore.Clan.Id];
            // Glory and rating are sums over the clan's server resource and rating entries; for
            // example, resources 5 and 3 give a glory of 8.
            var gloryScore = clanScore.ClanResourceList.Sum(glory => glory.Value);
            var ratingScore = clanScore.ClanRatingsList.Sum(rating => rating.Value);
            // A point counts as taken only when it has a battle state, this clan is the winner and
            // its battles are finished.
            var pointsTaken =
                _clanWarMapInfo.Points.Count(p => p.Value.BattleState != null
                        && p.Value.BattleState.Winner == clan.Id
                        && p.Value.BattlesFinished());
            var clanWarScore = new ClanWarScore(clan, gloryScore, ratingScore, pointsTaken);
            scores.Add(clanWarScore);
        }
        return scores;
    }

    private List<ClanWarScore> CalculateScoresForActiveBattles() {
        var comparableList = new List<ClanWarScoreComparable>();
        foreach (var clan in _clans) {
            // This is the same taken-point rule as for server scores; the lazy query is enumerated
            // twice, once for the glory sum and once for the count.
            var takenPointIds = _clanWarMapInfo.Points.Where(p => p.Value.BattleState != null
                                                      && p.Value.BattleState.Winner == clan.Id
                                                      && p.Value.BattlesFinished())
                .Select(kvp => kvp.Key);
            var gloryScore =
                takenPointIds.Select(pointId => _clanWarMapInfo.Points[pointId].ActivityResource).Sum();
            // The number of squads placed feeds only the fourth tie-breaker in
            // ClanWarScoreComparable.
            var squadsPlaced = _clanWarMapInfo.GetClanSquadsCount(clan.Id);
            var clanScore = new ClanWarScore(clan, gloryScore,
                                             CalculateClanWarRatingForClan(clan.Id),
                                             takenPointIds.Count());
            var comparable = new ClanWarScoreComparable(clanScore, squadsPlaced);
            comparableList.Add(comparable);
        }
        // Sorting uses ClanWarScoreComparable.CompareTo, so the best clan comes first.
        comparableList.Sort();
        return comparableList.Select(comparable => comparable.Score).ToList();
    }

    /// <summary>
    /// Each point where the clan is in battle adds the ATTACK rating, and each finished point it
    /// won adds the WIN rating, so one point can add both; being in battle on 2 points and winning
    /// 1 gives 2 × attack + 1 × win.
    /// </summary>
    private int CalculateClanWarRatingForClan(int clanId) {
        var dataHelper = DataHelper.ClanWars;
        var ratingScores = 0;
        foreach (var point in _clanWarMapInfo.Points.Values) {
            if (point.HasClanInBattle(clanId)) {
                ratingScores += dataHelper.GetClanWarRating(ClanWarActivityType.ATTACK_CLAN_WAR_POINT);
            }
            if (point.BattlesFinished() && point.BattleState.Winner == clanId) {
                ratingScores += dataHelper.GetClanWarRating(ClanWarActivityType.WIN_CLAN_WAR_POINT);
            }
        }
        return ratingScores;
    }

    /// <summary>
    /// Unity's Destroy removes the objects at the end of the frame, while the list is emptied right
    /// away.
    /// </summary>
    private void Clear() {
        foreach (var t in _listElements) {
            Destroy(t);
        }
        _listElements.Clear();
    }

    private void CreateShortInfo(IClanData clan) {
        var item = Instantiate(_clanInfoShortPrefab);
        item.Init(clan.Name, clan.Emblem);
        AddItemToList(item.gameObject);
    }

    private void CreateDetailedInfo(IClanData clan, int rating) {
        var item = Instantiate(_clanInfoDetailedPrefab);
        item.Init(clan.Id, clan.Name, clan.Emblem, rating);
        AddItemToList(item.gameObject);
    }

    private void CreateResultInfo(IClanData clan, int score, int place) {
        var item = Instantiate(_clanInfoScorePrefab);
        // This row is parented and activated before Init runs, unlike the short and detailed rows.
        AddItemToList(item.gameObject);
        item.Init(clan.Name, clan.Emblem, score, place);
    }

    private void AddItemToList(GameObject item) {
        // Passing false keeps the prefab's local layout values under this panel instead of its
        // world position.
        item.transform.SetParent(transform, false);
        item.gameObject.SetActive(true);
        _listElements.Add(item.gameObject);
    }

    public struct ClanWarScore {
        public readonly IClanData Clan;
        public readonly int GloryScore;
        public readonly int RatingScore;
        public readonly int PointsTaken;

        public ClanWarScore(IClanData clan, int gloryScore, int ratingScore, int pointsTaken) {
            Clan = clan;
            GloryScore = gloryScore;
            RatingScore = ratingScore;
            PointsTaken = pointsTaken;
        }
    }

    /// <summary>
    /// Pairs a score with the clan's squad count so that CalculateScoresForActiveBattles can sort
    /// clans.
    /// </summary>
    public struct ClanWarScoreComparable : IComparable<ClanWarScoreComparable> {
        public readonly ClanWarScore Score;
        private readonly int _squadsPlaced;

        public ClanWarScoreComparable(ClanWarScore score, int squadsPlaced) {
            Score = score;
            _squadsPlaced = squadsPlaced;
        }

        /// <summary>
        /// The order is descending glory, then rating, then points taken, then squads placed; exact
        /// ties fall back to ClanData.SortClansByRatings. For example, glory 10 against 7 returns
        /// -1, so the clan with 10 comes first.
        /// </summary>
        public int CompareTo(ClanWarScoreComparable other) {
            if (Score.GloryScore != other.Score.GloryScore)
                return Score.GloryScore > other.Score.GloryScore ? -1 : 1;
            if (Score.RatingScore != other.Score.RatingScore)
                return Score.RatingScore > other.Score.RatingScore ? -1 : 1;
            if (Score.PointsTaken != other.Score.PointsTaken)
                return Score.PointsTaken > other.Score.PointsTaken ? -1 : 1;
            if (_squadsPlaced != other._squadsPlaced)
                return _squadsPlaced > other._squadsPlaced ? -1 : 1;
                
            return ClanData.SortClansByRatings(Score.Clan, other.Score.Clan);
        }
    }
}
}
