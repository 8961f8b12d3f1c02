/*
 * Tracks the tourney season as the server reports it: the active or finished season, the countdown
 * to the next season, the top leaders and the player's score. Process takes each server reply,
 * stamps the server time it arrived, and passes each part to a setter that raises the matching
 * event. Remaining times are not stored as they tick down but worked out on read, by subtracting
 * the server time elapsed since that stamp. The two public Refresh methods decide whether to ask
 * the server again, and they share one in-flight flag so that only one request is outstanding at a
 * time.
 */
using System;
using JetBrains.Annotations;
using Sh.ServerInteraction.Commands;
using Sh.Utils;
using UnityEngine;
using Log = Sh.Utils.Log;
namespace Sh.Tourney.Seasons
{
    public class TourneyCurrentSeasonState
    {
        /// <summary>
        /// Time after the last reply, in GameTime.ServerTime units, before the leaders are
        /// requested again.
        /// </summary>
        private const int RefreshLeadersInterval = 120;
        /// <summary>
        /// Minimum time since the last reply before an overdue countdown can trigger a request, so
        /// a countdown that has run out does not send a request on every call.
        /// </summary>
        private const int MinRefreshSeasonsInterval = 5;

        [CanBeNull] private SeasonLeadersRecord _currentSeasonLeaders;
        [CanBeNull] private ServerInteraction.CurrentTourneySeasonInfo.Types.ActiveOrFinishedSeason _activeOrFinishedSeason;
        /// <summary>
        /// Countdown to the next season as received at _lastUpdateServerTime; null when the server
        /// sent none.
        /// </summary>
        private int? _timeToNextSeasonStart;
        /// <summary>
        /// Server time of the last Process call; both countdowns and both refresh checks measure
        /// from here.
        /// </summary>
        private int _lastUpdateServerTime;
        /// <summary>
        /// Set by MakeRequest and cleared by either callback or by Process; while it is set,
        /// MakeRequest sends nothing.
        /// </summary>
        private bool _requestSent;
        private int? _currentPlayerScore;

        public event Action SeasonChanged;
        public event Action LeadersChanged;
        public event Action CurrentPlayerScoreChanged;

        public bool HasTimeToNextSeason()
        {
            return _timeToNextSeasonStart != null;
        }

        public int TimeToNextSeason
        {
            get
            {
                if (_timeToNextSeasonStart == null)
                {
                    return 0;
                }
                // Example: 300 received at time 1000 and read at 1060 gives 240. The result goes
                // negative once the start has passed, and ShouldRequestCurrentSeason relies on
                // that.
                var timeDelta = GameTime.ServerTime - _lastUpdateServerTime;
                return _timeToNextSeasonStart.Value - timeDelta;
            }
        }

        public int TimeToCurrentSeasonEnd
        {
            get
            {
                // A finished season has no remaining time, so it reads as zero, the same as having
                // no season.
                if (_activeOrFinishedSeason == null || _activeOrFinishedSeason.Finished)
                {
                    return 0;
                }
                var timeDelta = GameTime.ServerTime - _lastUpdateServerTime;
                return _activeOrFinishedSeason.TimeToEnd - timeDelta;
            }
        }

        public bool HasCurrentPlayerScore()
        {
            return _currentPlayerScore != null;
        }


        public int GetCurrentPlayerScore()
        {
            return _currentPlayerScore ?? 0;
        }


        public void Process(ServerInteraction.CurrentTourneySeasonInfo info)
        {
            // Clearing the in-flight flag here as well as in the callbacks means any info that
            // arrives allows the next request.
            _requestSent = false;
            _lastUpdateServerTime = GameTime.ServerTime;
            // Null info empties every part, and each setter raises its event as its own rules
            // decide.
            if (info == null)
            {
                Log.Logger.Error("TourneyCurrentSeasonState.Process no info (unexpected)");
                SetSeasonState(null, null);
                SetLeaders(null);
                SetCurrentPlayerScore(null);
                return;
            }
            var currentOrPreviousSeason = !info.HasCurrentSeason ? null : info.CurrentSeason;
            var nextSeasonStartTime = info.HasTimeToNextSeasonStart ? info.TimeToNextSeasonStart : (int?)null;
            SetSeasonState(currentOrPreviousSeason, nextSeasonStartTime);
            // SetLeaders runs even when the top is absent, and it always raises LeadersChanged.
            SetLeaders(info.CurrentTop3);
            var playerScore = info.HasPlayerScore ? info.PlayerScore : (int?)null;
            SetCurrentPlayerScore(playerScore);
        }

        private void SetCurrentPlayerScore(int? value)
        {
            var prevValue = _currentPlayerScore;
            // Equal values, including both null, raise no event.
            if (prevValue == value)
            {
                return;
            }
            _currentPlayerScore = value;
            if (CurrentPlayerScoreChanged != null)
            {
                CurrentPlayerScoreChanged();
            }
        }

        private void SetSeasonState(
            ServerInteraction.CurrentTourneySeasonInfo.Types.ActiveOrFinishedSeason currentOrPreviousSeason,
            int? nextSeasonStartTime)
        {
            var prevSeasonNumber = _activeOrFinishedSeason?.Number;
            var prevTourneyFinished = _activeOrFinishedSeason?.Finished;
            _activeOrFinishedSeason = currentOrPreviousSeason;
            var currSeasonNumber = _activeOrFinishedSeason?.Number;
            var currTourneyFinished = _activeOrFinishedSeason?.Finished;
            _timeToNextSeasonStart = nextSeasonStartTime;
            // Fires when the season number or its finished flag differs, including a season that
            // appears or disappears; a change only in the next-season countdown raises no
            // SeasonChanged.
            var seasonChanged = prevSeasonNumber != currSeasonNumber
                                || prevSeasonNumber == null ^ currSeasonNumber == null
                                || prevTourneyFinished != currTourneyFinished
                                || prevTourneyFinished == null ^ currTourneyFinished == null;
            if (seasonChanged && SeasonChanged != null)
            {
                SeasonChanged();
            }
        }

        private void SetLeaders(ServerInteraction.TourneySeasonLeaders value)
        {
            // The first call creates the record and later calls update that same instance, so a
            // record returned earlier by GetLeaders sees later data.
            var valueWrapper = new TourneySeasonLeadersWrapper(value);
            if (_currentSeasonLeaders == null)
            {
                _currentSeasonLeaders = new SeasonLeadersRecord(valueWrapper);
            }
            else
            {
                _currentSeasonLeaders.Update(valueWrapper);
            }
            if (LeadersChanged != null)
            {
                LeadersChanged();
            }
        }

        private bool ShouldRequestCurrentSeason()
        {
            // Example: last reply at 1000 and now 1003 gives 3 < 5, so no request.
            var nothingDone = GameTime.ServerTime - _lastUpdateServerTime < MinRefreshSeasonsInterval;
            if (nothingDone)
            {
                return false;
            }
            // Requests when the active season's countdown has dropped below zero, or when the next
            // season's start has passed.
            if (_activeOrFinishedSeason != null && !_activeOrFinishedSeason.Finished && TimeToCurrentSeasonEnd < 0)
            {
                return true;
            }
            if (_timeToNextSeasonStart != null && TimeToNextSeason < 0)
            {
                return true;
            }
            return false;
        }

        private void MakeRequest()
        {
            if (_requestSent)
            {
                return;
            }
            _requestSent = true;
            TourneyCommands.RequestCurrentSeasonInfo(OnAnyResponseOrError, OnAnyResponseOrError);
        }


        private void OnAnyResponseOrError(object smth)
        {
            _requestSent = false;
        }

        public void RefreshCurrentLeadersIfNeeded()
        {
            // Requests when no leaders are held yet or the interval has elapsed. Example: last
            // reply at 1000 and now 1120 is not below 1120, so a request goes out.
            var nothingDone = _currentSeasonLeaders != null && GameTime.ServerTime < _lastUpdateServerTime + RefreshLeadersInterval;
            if (nothingDone)
            {
                return;
            }
            MakeRequest();
        }

        public void RefreshCurrentSeasonIfNeeded()
        {
            if (!ShouldRequestCurrentSeason())
            {
                return;
            }
            MakeRequest();
        }
        [CanBeNull]
        public SeasonLeadersRecord GetLeaders()
        {
            return _currentSeasonLeaders;
        }

        public bool HasActiveSeason()
        {
            return _activeOrFinishedSeason != null && !_activeOrFinishedSeason.Finished;
        }

        public int ActiveOrFinishedSeasonNumber
        {
            // -1 when no season is known.
            get { return _activeOrFinishedSeason == null ? -1 : _activeOrFinishedSeason.Number; }
        }

        public bool IsCurrentOrFinishedSeason(int seasonNumber)
        {
            return _activeOrFinishedSeason != null && _activeOrFinishedSeason.Number == seasonNumber;
        }
    }
}
