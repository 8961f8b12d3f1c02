/*
 * Tracks crusade season periods and their leaderboards: the current period's times and top three,
 * full top lists cached by period start time, and the player's own score. UpdateTopPeriods takes
 * the server's period state, clears the refresh times and raises SeasonPeriodChanged when the
 * start time moves forward. TryGetPeriodTop serves a cached list, or queues callbacks under the
 * start time and sends a request. OnServerResponse reads the list from the cache, so
 * RefreshPeriodTop must already have stored it for that start time, or the lookup throws.
 * UpdateGameTime clears the period times once server time passes the period end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.Utils.Log;

namespace Sh.Crusade
{
    public class CrusadeTopPeriodsInfo
    {
        /// <summary>
        /// Minimum age, in GameTime.ServerTime units, a request for the current period must reach
        /// before its top is requested again.
        /// </summary>
        private static int refreshTopInterval = 180;
        public event Action SeasonPeriodExpired;
        public event Action SeasonPeriodChanged;
        public event Action OnCurrentSeasonUpdated;
        public List<CrusadeTopPlayer> CurrentTopLeaders { get; private set; }
        public int CurrentPeriodStartTime { get; private set; }
        public int CurrentPeriodEndTime { get; private set; }
        public int PreviousPeriodStartTime { get; private set; }
        public CrusadeTopPlayer MyScore { get; private set; }
        public bool IsUpdated { get; private set; }

        /// <summary>
        /// Full top lists keyed by period start time; only RefreshPeriodTop writes to it.
        /// </summary>
        private readonly Dictionary<int, List<CrusadeTopPlayer>> _crusadePlayersTopMap;
        /// <summary>
        /// Maps each start time to the server time of its last request; it is cleared on every
        /// UpdateTopPeriods, so each period is requested again afterwards.
        /// </summary>
        private readonly Dictionary<int, int> _crusadePeriodsRefreshMap;
        /// <summary>
        /// Callbacks waiting on one period's top, all run and then dropped together when the
        /// response arrives.
        /// </summary>
        private readonly Dictionary<int, IList<Action<List<CrusadeTopPlayer>, bool>>> _callbackActions;
        /// <summary>
        /// Periods whose start time is at or before this value are reported as fake-reward periods.
        /// </summary>
        private int _fakeTopRewardsPeriodEnd;

        public CrusadeTopPeriodsInfo()
        {
            CurrentTopLeaders = new List<CrusadeTopPlayer>();
            _crusadePlayersTopMap = new Dictionary<int, List<CrusadeTopPlayer>>();
            _crusadePeriodsRefreshMap = new Dictionary<int, int>();
            _callbackActions = new Dictionary<int, IList<Action<List<CrusadeTopPlayer>, bool>>>();
        }

        public void UpdateTopPeriods(CrusadePeriodState currentPeriod, int previousPeriodStartTime)
        {
            // Compared before the field is overwritten; the first call, when the stored start is
            // 0, counts as a change for any positive start time.
            var periodExpired = currentPeriod.StartTime > CurrentPeriodStartTime;
            InitializeTopLeaders(currentPeriod);
            CurrentPeriodStartTime = currentPeriod.StartTime;
            CurrentPeriodEndTime = currentPeriod.EndTime;
            PreviousPeriodStartTime = previousPeriodStartTime;
            _crusadePeriodsRefreshMap.Clear();
            // Only UpdateGameTime sets this to true, once the period has ended.
            IsUpdated = false;
            if (periodExpired)
            {
                SeasonPeriodChanged?.Invoke();
            }
        }

        public void SetFakePeriodTime(int fakeTopRewardsPeriodEnd)
        {
            _fakeTopRewardsPeriodEnd = fakeTopRewardsPeriodEnd;
        }

        private void InitializeTopLeaders(CrusadePeriodState currentPeriod)
        {
            CurrentTopLeaders = new List<CrusadeTopPlayer>();
            var topList = currentPeriod.LeadersTop3List.ToList();
            // Places count from 1 in list order, so three entries get places 1, 2 and 3.
            var place = 1;
            foreach (var player in topList)
            {
                CurrentTopLeaders.Add(CrusadeTopPlayer.Create(player, place));
                place++;
            }
        }

        public void TryGetPeriodTop(int startTime, Action<List<CrusadeTopPlayer>, bool> sucessCalback)
        {
            // A period that was never requested, or the current period last requested more than
            // refreshTopInterval ago, goes to the server even when a cached list exists.
            if (NeedRefresh(startTime))
            {
                RefreshAndReturnTop(startTime, sucessCalback);
                return;
            }

            if (_crusadePlayersTopMap.ContainsKey(startTime))
            {
                sucessCalback(_crusadePlayersTopMap[startTime], IsFakeRewardPeriod(startTime));
                return;
            }

            // A request is already in flight and nothing is cached yet, so the callback waits for
            // that response without a second request.
            AddCallback(startTime, sucessCalback);
        }

        private bool IsFakeRewardPeriod(int startTime)
        {
            return _fakeTopRewardsPeriodEnd >= startTime;
        }

        private void RefreshAndReturnTop(int startTime, Action<List<CrusadeTopPlayer>, bool> successCalback)
        {
            // The callback is queued before the request goes out, so it is already waiting when
            // the response arrives.
            AddCallback(startTime, successCalback);
            // Records the request time that NeedRefresh later compares against.
            _crusadePeriodsRefreshMap[startTime] = GameTime.ServerTime;
            CrusadeCommands.RequestPeriodTop(startTime, OnServerResponse);
        }

        public void RemoveCallback(int startTime, Action<List<CrusadeTopPlayer>, bool> successCalback)
        {
            if (_callbackActions.ContainsKey(startTime))
            {
                _callbackActions[startTime].Remove(successCalback);
            }
        }

        private void AddCallback(int startTime, Action<List<CrusadeTopPlayer>, bool> successCalback)
        {
            if (_callbackActions.ContainsKey(startTime))
            {
                _callbackActions[startTime].Add(successCalback);
            }
            else
            {
                _callbackActions[startTime] = new List<Action<List<CrusadeTopPlayer>, bool>> {successCalback};
            }
        }

        private void OnServerResponse(CrusadePeriodTopResponse response)
        {
            var startTime = response.StartTime;
            if (_callbackActions.ContainsKey(startTime))
            {
                foreach (var callback in _callbackActions[startTime])
                {
                    // Every queued callback gets the same cached list; the key is removed
                    // afterwards, so each callback runs once.
                    callback(_crusadePlayersTopMap[startTime], IsFakeRewardPeriod(startTime));
                }

                _callbackActions.Remove(startTime);
            }
        }

        private bool NeedRefresh(int startTime)
        {
            bool needRefresh;
            if (_crusadePeriodsRefreshMap.ContainsKey(startTime))
            {
                var refreshTime = _crusadePeriodsRefreshMap[startTime];
                // Only the current period is ever refreshed again. With an interval of 180 and a
                // request at 1000, server time 1181 refreshes (1000 < 1001), while 1180 does not.
                needRefresh = refreshTime < GameTime.ServerTime - refreshTopInterval &&
                              startTime == CurrentPeriodStartTime;
            }
            else
            {
                needRefresh = true;
            }

            return needRefresh;
        }

        public void RefreshPeriodTop(CrusadePeriodTopResponse response)
        {
            var playerTopList = ParseTopList(response.EntriesList);
            _crusadePlayersTopMap[response.StartTime] = playerTopList;

            // Only the current period updates MyScore and the top three.
            if (response.StartTime == CurrentPeriodStartTime)
            {
                var me = playerTopList.FirstOrDefault(item => item.Player.Character.Id == Game.Id);
                if (me == null)
                {
                    // If the player is not in the list, the score comes from MyScores with no
                    // place in the list.
                    me = CrusadeTopPlayer.CreateForMe(response.MyScores);
                }

                MyScore = me;
                CurrentTopLeaders.Clear();
                // Takes up to three entries; a shorter list leaves fewer leaders.
                for (int i = 0; i < 3 && i < playerTopList.Count; i++)
                {
                    CurrentTopLeaders.Add(playerTopList[i]);
                }

                OnCurrentSeasonUpdated?.Invoke();
            }
        }

        private List<CrusadeTopPlayer> ParseTopList(IEnumerable<TopEntry> responseEntriesList)
        {
            var list = responseEntriesList.ToList();
            var players = new List<CrusadeTopPlayer>();
            var place = 1;
            foreach (var topEntry in list)
            {
                players.Add(CrusadeTopPlayer.Create(topEntry, place));
                place++;
            }

            return players;
        }

        public void UpdateGameTime()
        {
            // Does nothing while no period is set (end time 0) or while it is still running: with
            // an end of 5000, only server time 5001 or later passes.
            if (CurrentPeriodEndTime == 0 || GameTime.ServerTime <= CurrentPeriodEndTime)
            {
                return;
            }

            CurrentPeriodStartTime = 0;
            CurrentPeriodEndTime = 0;
            PreviousPeriodStartTime = 0;
            IsUpdated = true;
            SeasonPeriodExpired?.Invoke();
            // After clearing the times, asks the session's crusade manager to update its short
            // state.
            Main.Instance.Session.CrusadeManager.UpdateShortState();
        }
    }

    /// <summary>
    /// One leaderboard row, set only through the two factory methods and read-only afterwards.
    /// </summary>
    public class CrusadeTopPlayer
    {
        private Sh.ServerInteraction.CharacterWithClanInfo _player;
        private int _score;
        private int _positionDif;
        private int _place;

        private CrusadeTopPlayer()
        {
        }

        public Sh.ServerInteraction.CharacterWithClanInfo Player => _player;

        public int Score => _score;

        public int PositionDif => _positionDif;

        public int Place => _place;

        public static CrusadeTopPlayer Create(TopEntry entry, int place)
        {
            var player = new CrusadeTopPlayer();
            player._score = entry.Scores;
            player._positionDif = entry.PositionDiff;
            player._player = entry.Player;
            player._place = place;
            return player;
        }

        public static CrusadeTopPlayer CreateForMe(int score)
        {
            var me = new CrusadeTopPlayer();
            me._score = score;
            me._positionDif = 0;
            me._player = Main.Instance.Session.Owner.AsCharacterWithClanProto();
            // int.MaxValue gives the player a place beyond any listed rank.
            me._place = int.MaxValue;
            return me;
        }
    }
}
