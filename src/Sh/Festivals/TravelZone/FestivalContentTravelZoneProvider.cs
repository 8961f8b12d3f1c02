/*
 * Festival content provider for a travel-zone event. StartFestivalContent loads the zone's
 * settings and registers the provider with the session's travel map; availability, click results,
 * reset prices and visible rewards are then answered from those settings. UpdateGameTime
 * periodically asks the server for a fresh travel map, raising OnLock(true) on sending and
 * OnLock(false) when the reply arrives, while UpdateFromState realigns the next refresh time with
 * the server. Switch-off and end notifications raise OnRefresh so listeners can redraw.
 * StartFestivalContent must run before any member that reads the zone settings.
 */
namespace Sh.Festivals.TravelZone
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Collections;
    using GlobalProgress;
    using Restrictions;
    using Restrictions.Context;
    using ServerInteraction;
    using ServerInteraction.Commands;
    using Settings;
    using UnityUI;
    using UnityUI.GuiSystem;
    using Utils.Log;


    public class FestivalContentTravelZoneProvider : IFestivalContentProvider, IFestivalTravelZone
    {
        public delegate void OnContentRefresh();
        public event OnContentRefresh OnRefresh;

        public delegate void OnMapLocked(bool value);
        public event OnMapLocked OnLock;

        private FestivalTravelZone _zoneSettings;
        /// <summary>
        /// Fixed at construction; when false, periodic refreshes, collection binding and successful
        /// zone clicks are all off.
        /// </summary>
        private readonly bool _enabledByRestrictions;

        public int ZoneId { get { return _zoneSettings.FestivalZoneId; } }
        public int FestivalId { get { return _festivalId; } }

        public int EndTime { get; private set; }
        public int SwitchOffTime { get; private set; }
        public int NextRefreshTime { get; private set; }
        /// <summary>
        /// True only while server time is before EndTime and SwitchOffByTime has not yet been
        /// called; SwitchOffTime itself is not consulted here.
        /// </summary>
        public bool IsActiveByTime { get { return GameTime.ServerTime < EndTime && !_switchedOff; } }
        public int ResetLockInterval { get { return _zoneSettings.ResetSettings.TimeToForceResetRestricted; } }
        public int ForceResetPrice
        {
            get
            {
                // Picks the first price entry whose throne grade equals the owner's current throne
                // room grade; with no match it logs an error and returns 0.
                var priceValue = _zoneSettings.ResetSettings.ForceResetPricesList
                    .FirstOrDefault(item => item.Throne == Main.Instance.Session.Owner.ThroneRoomGrade);
                if (priceValue != null)
                {
                    return priceValue.Value;
                }
                Logger.Error("Can't find force reset price for current throne level!");
                return 0;
            }
        }
        public int ResetWarningInterval { get { return _zoneSettings.ResetSettings.TimeToForceResetShowWarning; } }

        private int _festivalId;
        private bool _switchedOff;
        private Rooms.HelpingComponents.RoomGradeListener _roomGradeListener;
        private GlobalProgress.IFestivalGlobalProgressManager _globalProgress;

        public FestivalContentTravelZoneProvider(bool enabledByRestrictions)
        {
            _enabledByRestrictions = enabledByRestrictions;
        }

        public void StartFestivalContent(FestivalContent festivalContent, int festivalId, int startTime, int endTime)
        {
            _festivalId = festivalId;
            TravelZoneFestivalContent contentSettings = festivalContent.GetExtension(TravelZoneFestivalContent.Ext);
            _zoneSettings = DataHelper.Festivals.GetFestivalTravelZone(contentSettings.FestivalZoneId);
            EndTime = endTime;
            // For example, an end time of 10000 with 600 switch-off seconds gives 9400.
            SwitchOffTime = EndTime - festivalContent.SwitchOffSecondsFromEnd;
            // The zones manager drops any provider already registered for the same zone id, so
            // restarting content replaces the old provider.
            Main.Instance.Session.TravelMap.FestivalZones.AddZone(this);
        }

        public void SwitchOffByTime(FestivalContent data, int festivalId)
        {
            // Only the first call sets the flag and notifies listeners; repeats do nothing.
            if (_switchedOff) return;
            _switchedOff = true;
            if (OnRefresh != null) OnRefresh();
        }

        public void EndFestivalContent(FestivalContent festivalContent, int festivalId)
        {
            if (OnRefresh != null) OnRefresh();
            if (_roomGradeListener != null)
            {
                // Disposed and cleared so a second end call skips it.
                _roomGradeListener.Dispose();
                _roomGradeListener = null;
            }
        }

        public void UpdateGameTime()
        {
            // Refreshes happen only in the own normal location and once the scheduled time has
            // been reached.
            if (_enabledByRestrictions && NextRefreshTime <= GameTime.ServerTime && Game.IsOurNormalLocation())
            {
                // Advances by one interval from the previous schedule, not from now: with
                // NextRefreshTime 1000, interval 300 and server time 1700 it becomes 1300, still
                // due, so the next call refreshes again until the schedule catches up or
                // UpdateFromState resets it.
                NextRefreshTime += _zoneSettings.ResetSettings.ResetInterval;

                SendMapRefresh();

                if (OnLock != null)
                {
                    OnLock(true);
                }
            }
        }

        private void SendMapRefresh()
        {
            var request = new EmptyGameRequest(BaseRequest.Types.Type.GET_TRAVEL_MAP);
            // A TravelMapResponse unlocks the map; a failure or any other response type raises a
            // critical error and OnLock(false) is not raised.
            request.SetCustomCompleteDelegate<TravelMapResponse>(TravelMapResponse.Cmd, OnMapUnlocked, OnError, OnAnyAnotherResponse);
            ServerConnector.Instance.Send(request);
        }

        private void OnAnyAnotherResponse(BaseResponse obj)
        {
            ErrorHandler.CriticalError(ErrorType.FestivalTravelZoneRefreshError, "unexpected response on refresh travel map " + obj.Type);
        }

        private void OnError(string obj)
        {
            ErrorHandler.CriticalError(ErrorType.FestivalTravelZoneRefreshError, "unexpected error on refresh travel map " + obj);
        }

        private void OnMapUnlocked(TravelMapResponse obj)
        {
            if (OnLock != null)
            {
                OnLock(false);
            }
        }

        public bool ContentApplicableFor(FestivalContentState state)
        {
            // Only travel-zone states apply, and then only those whose zone id matches this
            // provider's settings.
            if (state.Type != FestivalContentType.TRAVEL_ZONE)
            {
                return false;
            }
            var zoneState = state.GetExtension(FestivalTravelZoneState.Ext);
            return _zoneSettings.FestivalZoneId == zoneState.ZoneId;
        }

        public void UpdateFromState(FestivalContentState state, FestivalContent data, int festivalId)
        {
            FestivalTravelZoneState zoneState = state.GetExtension(FestivalTravelZoneState.Ext);
            // Takes the server's reset time as the schedule, overriding the local stepping in
            // UpdateGameTime.
            NextRefreshTime = zoneState.NextTimeToReset;
        }

        public void BindAfterInit(FestivalContent festivalContent, IFestivalContentBinderContext context, int festivalId)
        {
            if (!_enabledByRestrictions)
            {
                return;
            }

            // Every collection content provider in the festival gets this zone attached through
            // SetTravelZone.
            ReadOnlyCollection<KeyValuePair<CollectionsFestivalContentProvider, FestivalContent>> collections =
                context.GetContentProviders<CollectionsFestivalContentProvider>(FestivalContentType.COLLECTION);
            foreach (KeyValuePair<CollectionsFestivalContentProvider, FestivalContent> collection in collections)
            {
                collection.Key.SetTravelZone(collection.Value, this);
            }
        }

        public void AfterFestivalInited(FestivalContent festivalContent, IFestivalContentBinderContext context)
        {
        }

        /// <summary>
        /// Pairs the click outcome with a deferred message so the caller decides when to show it;
        /// ShowFailMessage does nothing when no action was given, as for a successful click.
        /// </summary>
        public class FestivalTravelZoneClickResult
        {
            public FestivalTravelZoneClickResult(bool result, Action showFailMessageAction)
            {
                Result = result;
                _showFailMessageAction = showFailMessageAction;
            }

            public bool Result { get; private set; }

            public void ShowFailMessage()
            {
                if (_showFailMessageAction != null)
                {
                    _showFailMessageAction();
                }
            }

            private readonly Action _showFailMessageAction;
        }

        public FestivalTravelZoneClickResult GetZoneClickedResult()
        {
            // The restriction check comes first, so a restricted player sees the restriction text
            // even after the event has ended.
            if (!_enabledByRestrictions)
            {
                return new FestivalTravelZoneClickResult(false,
                    () => Festival.ShowRestrictionedText(_festivalId));
            }
            if (!IsActiveByTime)
            {
                return new FestivalTravelZoneClickResult(false,
                    () => Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.FestivalTravelZone.EventFinished")));
            }
            return new FestivalTravelZoneClickResult(true, null);
        }

        public bool IsAvailable()
        {
            // Same conditions that make GetZoneClickedResult succeed.
            return _enabledByRestrictions && IsActiveByTime;

        }

        public ReadOnlyCollection<VisualReward> ExtractRewards(bool unique)
        {
            var res = new List<VisualReward>();
            // Keeps rewards whose Unique flag matches the argument and whose visibility
            // restrictions, if any, pass in the simple restriction context; a new read-only list
            // is built on each call.
            foreach (var reward in _zoneSettings.VisualRewardsSetList)
            {
                if (reward.Unique != unique)
                {
                    continue;
                }
                if (!reward.VisibilityRestrictionsNullOrEmpty)
                {
                    var checker = new RestrictionsCollection(reward.VisibilityRestrictionsList);
                    if (!checker.Check(RestrictionContext.Simple))
                    {
                        continue;
                    }
                }
                res.Add(reward);
            }
            return res.AsReadOnly();
        }

        public bool HasGlobalProgress()
        {
            // Stays null, and this false, until SetGlobalProgress is called.
            return _globalProgress != null;
        }

        public IFestivalGlobalProgressManager GetGlobalProgress()
        {
            return _globalProgress;
        }

        public void SetGlobalProgress(FestivalGlobalProgressManager manager)
        {
            _globalProgress = manager;
        }
    }
}
