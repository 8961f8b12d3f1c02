/*
 * Tracks the player's current invasion on the battle map and exposes it to the UI. SetInvasion
 * stores the server response, resolves the invasion's definition and setting profile, shows
 * milestone and completion reward dialogs, and raises InvasionUpdated. Init fills a table of
 * per-point invasion states, which the point and zone queries read only while HasActive reports
 * the invasion running. UpdateGameTime runs each tick: it flips _started when the invasion begins
 * or ends, reports events through ChangeInvasionEventType, and asks the server for a fresh travel
 * map and invasion state, throttled by RequestPeriod.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.Dialogs;
using Sh.UnityUI.Dialogs.Invasions;
using Sh.UnityUI.GuiSystem;
using Sh.Utils.Log;
using UnityEngine;

namespace Sh.UI.BattleMap
{
    public class InvasionController : ITimeDependentBehaviour
    {
        /// <summary>
        /// Minimum gap, in GameTime.ServerTime units, between two server requests sent by
        /// ReloadMap.
        /// </summary>
        private const int RequestPeriod = 10;
        /// <summary>
        /// Keyed by travel point id; SortedDictionary keeps keys ascending, so
        /// GetAvailableInvasionList and the fallback in GetNearbyInvasion yield the lowest id
        /// first.
        /// </summary>
        private readonly SortedDictionary<int, PointState> _availableInvasions = new SortedDictionary<int, PointState>();
        private InvasionResponse _currentInvasion;
        private Invasion _currentInvasionData;
        private Invasion.Types.InvasionSettingProfile _currentInvasionSettings;
        private int _nextPointGenerationTime;
        /// <summary>
        /// Set by StartInvasion and cleared by FailInvasion, so start handling runs once per run
        /// and UpdateGameTime reports a failure only once after the invasion stops being active.
        /// </summary>
        private bool _started;
        /// <summary>
        /// Holds the last event passed to OnInvasionEventHappened, so later listeners can read it;
        /// Dispose clears it.
        /// </summary>
        public InvasionEventType? LastInvasionEventType;
        private string _localizedDescriptionToReplace;

        public event Action InvasionUpdated;
        public event Action<InvasionEventType> OnInvasionEventHappened;

        public bool IsInvasionAvailable(int travelPointId)
        {
            return HasActive() && _availableInvasions.ContainsKey(travelPointId);
        }

        public void SetInvasion(InvasionResponse invasion)
        {
            _currentInvasion = invasion;
            InitSettings();
            if (HasActive())
            {
                TryShowReward();
            }

            // The previous invasion counts as complete only when its completed count equals the
            // point total from GetInvasionSettings, which uses the current response's throne grade
            // and completed zones count; anything else goes through FailInvasion, which also
            // requests a map reload.
            if (invasion.HasPreviousInvasionInfo && invasion.PreviousInvasionInfo.InvasionId > 0)
            {
                var invasionId = invasion.PreviousInvasionInfo.InvasionId;
                var def = GetInvasionSettings(invasionId);
                bool isAllComplete = invasion.PreviousInvasionInfo.CompletedCount == def.TotalPointCount;
                if (isAllComplete)
                {
                    Main.Instance.GuiManager.ShowDialog<InvasionRewardDialog>().Init(invasion.PreviousInvasionInfo.CompletedCount, GetCompleteRewardIcon(invasion.PreviousInvasionInfo.CompleteRewardsList), true);
                    ChangeInvasionEventType(InvasionEventType.INVASION_COMPLETED);
                }
                else
                {
                    FailInvasion();
                }
            }
            InvasionUpdated?.Invoke();
        }

        private void ChangeInvasionEventType(InvasionEventType type)
        {
            LastInvasionEventType = type;
            OnInvasionEventHappened?.Invoke(type);
        }

        /// <summary>
        /// Picks the profile whose ProfileId matches SettingProfileId, else the first profile, else
        /// DefaultInstance; with no invasion id it returns early and leaves the stored data and
        /// profile as they were.
        /// </summary>
        private void InitSettings()
        {
            if (_currentInvasion == null || _currentInvasion.InvasionId == 0)
            {
                return;
            }

            _currentInvasionData = DataHelper.Invasions.GetInvasion(_currentInvasion.InvasionId);
            if (_currentInvasionData.SettingProfilesList.Any(item => item.ProfileId == _currentInvasion.SettingProfileId))
            {
                _currentInvasionSettings = _currentInvasionData.SettingProfilesList.First(
                    item => item.ProfileId == _currentInvasion.SettingProfileId);
            }
            else if (!_currentInvasionData.SettingProfilesNullOrEmpty)
            {
                _currentInvasionSettings = _currentInvasionData.SettingProfilesList[0];
            }
            else
            {
                _currentInvasionSettings = Invasion.Types.InvasionSettingProfile.DefaultInstance;
            }
        }


        /// <summary>
        /// Shows a bonus dialog for the milestone equal to the current completed count, at most
        /// once per run: the key stores the start time of the run that last showed it. E.g.
        /// milestone 3 shown for start time 5000 is skipped again until a run with another start
        /// time reaches 3. The break stops scanning further bonuses once that match is found.
        /// </summary>
        private void TryShowReward()
        {
            var invasionId = _currentInvasion.InvasionId;
            var def = GetInvasionSettings(invasionId);
            foreach (var bonus in def.BonusRewardsList)
            {
                if (bonus.CompletedCount == _currentInvasion.CompletedCount)
                {
                    var key = "invasion_rewards_shown_" + invasionId + "_" + bonus.CompletedCount;
                    var value = SharedData.AccountDependent.LoadInt(key);
                    if (value == _currentInvasion.StartTime)
                    {
                        break;
                    }
                    Main.Instance.GuiManager.ShowDialog<InvasionRewardDialog>().Init(bonus.CompletedCount, GetCompleteRewardIcon(bonus.RewardsList), false);
                    SharedData.AccountDependent.SaveInt(key, _currentInvasion.StartTime);
                    ChangeInvasionEventType(InvasionEventType.INVASION_COMPLETED);
                }
            }
        }

        public InvasionResponse GetCurrentInvasion()
        {
            return _currentInvasion;
        }
    
        public Invasion.Types.InvasionSettingProfile GetCurrentInvasionVisualSettings()
        {
            return _currentInvasionSettings; 
        }

        public IList<int> GetAvailableInvasionList()
        {
            return _availableInvasions.Keys.ToList();
        }

        public bool ZoneHasInvasion(int zoneId)
        {
            return GetInvasionsInZone(zoneId).Count > 0;
        }

        /// <summary>
        /// Returns an empty list when nothing is active; otherwise keeps the zone's travel points
        /// that have an entry in the table.
        /// </summary>
        public IList<int> GetInvasionsInZone(int zoneId)
        {
            var ret = new List<int>();
            if (!HasActive())
            {
                return ret;
            }
            var zone = DataHelper.TravelMap.GetZoneById(zoneId);
            foreach (var point in zone.TravelPointsList)
            {
                if (IsInvasionAvailable(point.Id))
                {
                    ret.Add(point.Id);
                }
            }
            return ret;
        }

        /// <summary>
        /// Replaces the whole table; Add throws ArgumentException if two states share a PointId.
        /// </summary>
        internal void Init(IList<PointState> availableInvasionsList)
        {
            _availableInvasions.Clear();
            foreach (var invasion in availableInvasionsList)
            {
                _availableInvasions.Add(invasion.PointId, invasion);
            }
        }

        /// <summary>
        /// Unlike IsInvasionAvailable, this does not check HasActive, and it throws for a point
        /// with no entry.
        /// </summary>
        public IList<BattleObject> GetMobsForPoint(int pointId)
        {
            if (_availableInvasions.ContainsKey(pointId))
            {
                return _availableInvasions[pointId].MobsList;
            }
            throw new Exception("Can't find invasion for point " + pointId);
        }

        public IList<Reward> GetRewardsForPoint(int pointId)
        {
            if (_availableInvasions.ContainsKey(pointId))
            {
                return _availableInvasions[pointId].RewardsList;
            }
            throw new Exception("Can't find invasion for point " + pointId);
        }

        /// <summary>
        /// Active means a response with a positive id, server time within StartTime and StartTime +
        /// Duration inclusive, and fewer completed points than the total for the current grade and
        /// zones count. E.g. StartTime 1000, Duration 600: active from 1000 through 1600.
        /// </summary>
        public bool HasActive()
        {
            if (_currentInvasion == null)
            {
                return false;
            }
            if (_currentInvasion.InvasionId <= 0)
            {
                return false;
            }
            if (_currentInvasion.StartTime > GameTime.ServerTime)
            {
                return false;
            }
            var data = GetCurrentInvasionData();
            if (_currentInvasion.StartTime + data.Duration < GameTime.ServerTime)
            {
                return false;
            }

            var invasionData = GetInvasionSettings(_currentInvasion.InvasionId);
            return _currentInvasion.CompletedCount < invasionData.TotalPointCount;
        }

        /// <summary>
        /// Goes negative once the invasion has expired; reads _currentInvasionData directly, so
        /// InitSettings or GetCurrentInvasionData must have loaded it first.
        /// </summary>
        public int GetInvasionLeftTime()
        {
            return _currentInvasion.StartTime + _currentInvasionData.Duration - GameTime.ServerTime;
        }
        
        public Invasion GetCurrentInvasionData()
        {
            // Loads the definition on first use and caches it in _currentInvasionData.
            return _currentInvasionData ?? (_currentInvasionData = DataHelper.Invasions.GetInvasion(_currentInvasion.InvasionId));
        }

        public Invasion.Types.CompletedZonesPointCount GetInvasionSettings(int invasionId)
        {
            var completedZones = _currentInvasion.CompletedZonesCount;
            // The lookup takes the given invasion id, and First throws if no entry matches
            // CompletedZonesCount.
            return GetThroneSettings(invasionId).CompletedZonesPointCountsList.First(item => item.CompletedZonesCount == completedZones);
        }

        public Invasion.Types.InvasionSettingsForThroneGrade GetThroneSettings(int invasionId)
        {
            var throneGrade = _currentInvasion.ThroneGrade;
            return DataHelper.Invasions.GetInvasionThroneGradeSettings(invasionId, throneGrade);
        }

        /// <summary>
        /// Returns the icon of the first chest reward in the list, or null when the list has no
        /// chest reward.
        /// </summary>
        public Sprite GetCompleteRewardIcon(IList<Reward> rewardsList)
        {
            foreach (var reward in rewardsList)
            {
                if (reward.Type == Reward.Types.Type.CHEST_REWARD)
                {
                    var chestReward = reward.GetExtension(ChestReward.Ext);
                    return DataHelper.Chests.GetChest(chestReward.ChestId).GetIcon();
                }
            }
            return null;
        }

        /// <summary>
        /// Prefers the lowest-id available point in the given zone. First throws
        /// InvalidOperationException when none matches; the catch falls through to the lowest id
        /// overall, or 0 when the table is empty.
        /// </summary>
        public int GetNearbyInvasion(int curZoneId = 0)
        {
            if (curZoneId > 0)
            {
                try
                {
                    return _availableInvasions.Keys.First(pointId => Main.Instance.Session.TravelMap.PvE.GetZoneForPoint(pointId) == curZoneId);
                }
                catch (InvalidOperationException)
                {
                    // nop
                }
            }
            return _availableInvasions.Count <= 0 ? 0 : _availableInvasions.First().Key;
        }

        public void UpdateGameTime()
        {
            // Outside the player's own normal location it only logs an error and returns.
            if (Game.IsNotOurNormalLocation())
            {
                Logger.Error("Invasion UpdateGameTime in visit");
                return;
            }
            
            // GetNextPointLeftTime returns 0 when nothing is active, so a started run with no
            // points also triggers ReloadMap here.
            if (_started && _availableInvasions.Count == 0)
            {
                _nextPointGenerationTime = GetNextPointLeftTime();
                if (_nextPointGenerationTime <= 0)
                {
                    ReloadMap();
                }
            }
            if (HasActive())
            {
                StartInvasion();
            }
            else
            {
                // Not started and not active means nothing to end, so no failure is reported.
                if (!_started)
                {
                    return;
                }
                FailInvasion();
                InvasionUpdated?.Invoke();
                NavigationUtils.HideArrow();
            }
        }

        private void FailInvasion()
        {
            ChangeInvasionEventType(InvasionEventType.INVASION_FAIL);
            _started = false;
            ReloadMap();
        }

        private void StartInvasion()
        {
            if (_started)
            {
                return;
            }
            _started = true;
            ReloadMap();

            // The start event fires once per start time, and only when no points are completed, so
            // a run already in progress when first seen is not announced as started.
            var savedKey = "invasion_started_shown_" + _currentInvasion.InvasionId;
            var lastInvasionStartTimeString = SharedData.AccountDependent.LoadInt(savedKey, 0);
            if (lastInvasionStartTimeString == _currentInvasion.StartTime)
            {
                return;
            }
            SharedData.AccountDependent.SaveInt(savedKey, _currentInvasion.StartTime);
            if (_currentInvasion.CompletedCount == 0)
            {
                ChangeInvasionEventType(InvasionEventType.INVASION_STARTED);
            }
        }

        /// <summary>
        /// Static, so the request throttle is shared by all controller instances.
        /// </summary>
        private static int _lastRequestMapTime;

        private static void ReloadMap()
        {
            if (Game.IsNotOurNormalLocation())
            {
                return;
            }
            
            // No request is sent while a TravelInfoDialog is open.
            if (Main.Instance.GuiManager.HasDialog<TravelInfoDialog>())
            {
                return;
            }
            // E.g. last request at 100 with RequestPeriod 10: the next request goes out only once
            // ServerTime exceeds 110.
            if (_lastRequestMapTime < GameTime.ServerTime - RequestPeriod)
            {
                ServerConnector.Instance.Send(
                    new EmptyGameRequest(BaseRequest.Types.Type.GET_TRAVEL_MAP),
                    new EmptyGameRequest(BaseRequest.Types.Type.GET_INVASION));
                _lastRequestMapTime = GameTime.ServerTime;
            }
        }

        public TimeDependentType GetTimeDependentType()
        {
            return TimeDependentType.LocationBehaviour;
        }

        public int GetTimeDependentId()
        {
            return 3;
        }

        /// <summary>
        /// Time until the earlier of the extra timer's completion and LastGenerationTime +
        /// WavePeriod. E.g. last generation 1000, wave period 300, extra timer 1200, now 1100:
        /// min(1200, 1300) - 1100 = 100. Returns 0 when nothing is active.
        /// </summary>
        public int GetNextPointLeftTime()
        {
            if (!HasActive())
            {
                return 0;
            }

            var extraTime = _currentInvasion.ExtraTimerCompleteTime;
            var nextPointGenTime = _currentInvasion.LastGenerationTime + _currentInvasionData.WavePeriod;
            var nextUpdateTime = extraTime <= nextPointGenTime ? extraTime : nextPointGenTime;
            return nextUpdateTime - GameTime.ServerTime;
        }

        public void SetReplacedLocalizedDescription(string description)
        {
            _localizedDescriptionToReplace = description;
        }

        public string LocalizedDescriptionToReplace => _localizedDescriptionToReplace;

        public void Dispose()
        {
            LastInvasionEventType = null;
        }
    }
}
