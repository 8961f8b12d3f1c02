/*
 * Wraps one travel zone provider for the battle map's PvE HUD and passes the provider's refresh
 * and lock events on to the HUD and to the map's refresh action. The HUD is attached later through
 * SetPveProgressHud, so every handler checks it for null first. Destroy removes both
 * subscriptions; until it runs, the provider keeps a reference to this manager and keeps calling
 * it. The early reset path locks the HUD and sends one request, and any answer or error unlocks
 * it.
 */
using System;
using System.Collections.Generic;
using Sh.Checkers;
using Sh.Festivals.GlobalProgress;
using Sh.Festivals.TravelZone;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.Screens.BattleMap;

namespace Sh.UnityUI.Dialogs.PveActionProgress
{
    /// <summary>
    /// A festival travel zone's progress on the battle map: while the zone is selected and active
    /// its HUD shows the time to the next reset, the rewards and the global progress; the player
    /// may pay to reset the zone early unless the regular reset is near. The HUD is locked while
    /// the map refreshes.
    /// </summary>
    public class FestivalTravelZoneProgressManager : IPveActivityProgressManager
    {
        private readonly FestivalContentTravelZoneProvider _zone;
        private Action _refresh;
        private PveProgressHud _hud;
        /// <summary>
        /// Stays zero until SetSelectedZoneId is called, so the special HUD shows only when the
        /// selected id matches the provider's zone.
        /// </summary>
        private int _selectedZoneId;

        public FestivalTravelZoneProgressManager(FestivalContentTravelZoneProvider zone)
        {
            _zone = zone;
            _zone.OnRefresh += Refresh;
            _zone.OnLock += OnLock;
        }

        public bool NeedShowSpecialHud
        {
            // Both must hold: the selected zone is this provider's zone, and the zone is active by
            // time.
            get { return _selectedZoneId == _zone.ZoneId && _zone.IsActiveByTime; }
        }

        public bool CanForceResetZone
        {
            // The comparison is strict: with a lock interval of 3600 and exactly 3600 left, the
            // reset is refused.
            get { return GetLeftTime() > _zone.ResetLockInterval; }
        }

        public string ForceResetZoneLid
        {
            get { return Localization.Get("LID.FestivalZone.ForceReset$1", _zone.ForceResetPrice); }
        }

        public string ResetZoneTimeLeftLid
        {
            get { return Localization.Get("LID.FestivalZone.ResetTimeLeft"); }
        }

        public bool NeedShowRewards
        {
            // True when either the unique list or the common list has at least one reward; both
            // lists are extracted in full only to be counted.
            get { return _zone.ExtractRewards(true).Count > 0 || _zone.ExtractRewards(false).Count > 0; }
        }

        public int GetLeftTime()
        {
            // Clamped at zero, so a refresh time already passed reads as no time left instead of a
            // negative count.
            return Math.Max(0, _zone.NextRefreshTime - GameTime.ServerTime);
        }

        public bool HasGlobalProgress()
        {
            return _zone.HasGlobalProgress();
        }

        public IFestivalGlobalProgressManager GetGlobalProgress()
        {
            return _zone.GetGlobalProgress();
        }

        public void SetPveProgressHud(PveProgressHud hud)
        {
            _hud = hud;
            _hud.Init(this);
        }

        /// <summary>
        /// Pays the zone's diamond price for an early reset; the HUD stays locked until the
        /// server answers.
        /// </summary>
        public void TryForceResetZone()
        {
            // Refuses the reset once the time left is at or under the lock interval, whatever the
            // HUD shows.
            if (!CanForceResetZone)
            {
                return;
            }
            var check = CheckerCaseFactory.CreateForHasEnoughResources(LocationResourcesContext.Instance,
                new ResourcesCollection(ResourceType.DIAMOND, _zone.ForceResetPrice), null);
            // When the diamonds fall short, the checker shows its dialog and is handed this method
            // as its callback; nothing is sent here.
            if (!ComplexChecker.CheckAndShowDialog(check, TryForceResetZone))
            {
                return;
            }
            // The HUD is locked before sending, so a second reset can't be started while the first
            // is pending.
            _hud.Lock();
            var request = new ExtendedGameRequest<FestivalContentStateRequest>(BaseRequest.Types.Type.FORCE_RESET_FESTIVAL_TRAVEL_ZONE,
                FestivalContentStateRequest.Cmd, new FestivalContentStateRequest(_zone.FestivalId, FestivalContentType.TRAVEL_ZONE));
            // Success and error both go through OnLock(false), which unlocks the HUD and refreshes
            // it.
            request.SetAnyResponseCompleteDelegate(response => OnLock(false), error => OnLock(false));
            ServerConnector.Instance.Send(request);
        }

        public void SetRefreshAction(Action refresh)
        {
            _refresh = refresh;
        }

        public void SetPveActivityIcon(PveActivityIcon icon)
        {
        }

        public bool NeedShowPveIcon()
        {
            return false;
        }

        public IList<VisualReward> ExtractRewards(bool unique)
        {
            return _zone.ExtractRewards(unique);
        }

        public void SetSelectedZoneId(int zoneId)
        {
            _selectedZoneId = zoneId;
            if (_hud != null)
            {
                _hud.Refresh();
            }
        }

        public void Destroy()
        {
            _zone.OnRefresh -= Refresh;
            _zone.OnLock -= OnLock;
        }

        public void UpdateGameTime()
        {
        }

        public TimeDependentType GetTimeDependentType()
        {
            return TimeDependentType.LocationBehaviour;
        }

        public int GetTimeDependentId()
        {
            return (int) TimeDependentId.PveActivityProgress;
        }

        /// <summary>
        /// Also runs on the provider's OnLock event. An unlock always refreshes the HUD, so it
        /// shows the zone's state after the map update or the reset.
        /// </summary>
        private void OnLock(bool locked)
        {
            if (_hud == null)
            {
                return;
            }
            if (locked)
            {
                _hud.Lock();
            }
            else
            {
                _hud.Unlock();
                _hud.Refresh();
            }
        }

        /// <summary>
        /// The HUD is refreshed first, then the map's action runs, each only if it has been set.
        /// </summary>
        private void Refresh()
        {
            if (_hud != null)
            {
                _hud.Refresh();
            }
            if (_refresh != null)
            {
                _refresh();
            }
        }
    }
}
