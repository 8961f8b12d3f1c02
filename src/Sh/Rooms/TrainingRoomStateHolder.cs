/*
 * Runs unit training for the room this component sits on, plus a rewarded-video feature that
 * shortens that training. Each game tick it refreshes every worker's train timer and either
 * completes or resets finished cycles. It also reacts to worker, construction, stacking and
 * potential changes by starting new cycles. A per-period watch count and a per-watch cooldown gate
 * the video. A force lock, whose timestamp is kept in account-dependent storage, refuses new
 * starts until the ad pays out, is canceled, or the lock interval passes. Awake must run before
 * Load or any listener call, because it caches the RoomState and WorkersContainer components that
 * almost every member reads.
 */
using System;
using System.Linq;
using Scripts.UnityUI.LocationObjectsElements;
using Sh.Ad;
using Sh.Rooms.HelpingComponents;
using Sh.Rooms.StateListeners;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.LocationObjectsElements;
using Sh.Units;
using Sh.Units.Stats;
using UnityEngine;
using Sh.Utils.Log;
using Units;
using RoomState = Sh.Rooms.RoomState;
using Logger = Sh.Utils.Log.Logger;
using Object = UnityEngine.Object;
using Room = Sh.Settings.Room;
using UnitStat = Sh.Settings.UnitStat;
using System.Collections.Generic;

namespace Sh.Rooms {
    public class TrainingRoomStateHolder : TimeDependedBehaviour, IRoomStateHolder ,
        IWorkerListener, IConstructionListener, IRoomStackListener, IWorkerPotentialChangedListener {

        private RoomState _state;
        private WorkersContainer _workers;
        /// <summary>
        /// Deactivation time read from the room entry in Load; OnStack treats zero or less as
        /// "never deactivated" and shifts nothing.
        /// </summary>
        private int _lastDeactivationTime;

        /// <summary>
        /// Created lazily the first time the hint should be visible; after that it is only shown or
        /// hidden.
        /// </summary>
        private AnchoredUiObjectWithComponent<TrainFighterHint> _trainFighterHint;
        public event Action<Unit> OnWorkerAdded;
        public event Action<Unit> OnWorkerRemoved;

        /// <summary>
        /// Backing field for ForceLockedByWatchingVideo; Load writes it directly, so restoring the
        /// lock neither fires OnForceLockChanged nor rewrites the stored timestamp.
        /// </summary>
        private bool _forceLocked = false;
        public Action OnForceLockChanged;

        /// <summary>
        /// Cache for the ads settings of this room's train stat; it stays null while no settings
        /// exist, so every read re-checks DataHelper.
        /// </summary>
        private TrainingAdsSettings _decreaseTimeByAdsSettings = null;
        /// <summary>
        /// Start of the current watching period, aligned to a period boundary by
        /// InitializeWatchingPeriod and saved with the room.
        /// </summary>
        private int _lastResetAdsTime = 0;
        /// <summary>
        /// Videos watched in the current period, compared against MaxAmountInPeriod and zeroed when
        /// a new period starts.
        /// </summary>
        private int _watchingVideoAmount = 0;
        /// <summary>
        /// Only SetAdsDecreaseEnable sets this, to true; nothing in this class clears it.
        /// </summary>
        private bool _watchingVideoEnable = false;
        /// <summary>
        /// Zero means not yet loaded; LastWatchingTime then reads it from account storage.
        /// </summary>
        private int _lastWatchingTimeStamp = 0;


        /// <summary>
        /// Negative means not yet loaded from account storage; a cleared lock stores 0 instead.
        /// </summary>
        private int _lockByWatchVideoTimeStamp = -1;

        /// <summary>
        /// Account-dependent storage keys, so the watch time and lock survive independently of the
        /// room save.
        /// </summary>
        private static string LAST_WATCHING_AD_TIME = "lastWatchingAdTime";
        private static string LOCK_BY_WATCHING_AD_TIME = "lockByWatchingAdTime";

        protected override void Awake() {
            base.Awake();
            _state = gameObject.GetComponent<RoomState>();
            _workers = gameObject.GetComponent<WorkersContainer>();
            AdBrirolorIronSourceVideoManager.Instance.OnAvailabilityChangedEvent += OnVideoAvailabilityChanged;
        }

        /// <summary>
        /// GetTrainStat is evaluated on every read, even when the settings are already cached.
        /// </summary>
        private TrainingAdsSettings DecreaseTimeByAdsSettings {
            get {
                Sh.Settings.UnitStat trainStat = GetTrainStat();
                if (_decreaseTimeByAdsSettings == null && DataHelper.TrainingAds.HasTrainAdsSettings(trainStat)) {
                    _decreaseTimeByAdsSettings = DataHelper.TrainingAds.GetTrainAdsSettings(trainStat);
                }

                return _decreaseTimeByAdsSettings;
            }
        }

        /// <summary>
        /// Reduction granted per watched video: the entry whose Throne equals the owner's throne
        /// room grade, or 0 when there are no settings or no matching entry. The success message
        /// shows it divided by 60.
        /// </summary>
        private int TrainingTimeReduction {
            get {
                if (DecreaseTimeByAdsSettings == null) {
                    return 0;
                }
                var items = DecreaseTimeByAdsSettings.TrainTimeReductionList;
                TrainingAdsSettings.Types.TrainTimeReduction reduction = items.FirstOrDefault(item => item.Throne == Main.Instance.Session.Owner.ThroneRoomGrade);
                if (reduction == null) {
                    return 0;
                }

                return reduction.Time;
            }
        }

        public override void UpdateGameTime() {
            // Training is frozen outside our normal location, during construction and while the
            // room is inactive.
            if (Game.IsNotOurNormalLocation()) return;
            if (this.GetComponent<RoomBase>().IsUnderConstruction()) return;
            if (!_state.IsActive) return;

            foreach (var worker in _workers) {
                // Timers are refreshed before the inactive check, so inactive workers still show
                // their remaining time.
                var timer = worker.GetTrainTimer();
                if (timer != null) {
                    timer.SetTime(worker.TrainInfo.GetLeftTime());
                }

                if (worker.IsInactive()) {
                    continue;
                }

                if (!worker.TrainInfo.TrainCompleted()) {
                    continue;
                }

                // A finished cycle either gets its completion component or, when it cannot be
                // completed, is reset so the unit is free again.
                if (worker.TrainInfo.CanCompeteTrainCycle) {
                    CompleteTrainCycle(worker.TrainInfo);
                }
                else {
                    worker.TrainInfo.Reset();
                }
            }

            // The lock expires once its timestamp plus the interval reaches server time; for
            // example, locked at 1000 with an interval of 300, it clears on the first tick at or
            // after 1300. Clearing goes through the setter, so listeners are notified.
            if (ForceLockedByWatchingVideo && (LockByWatchVideoTimeStamp + DataHelper.GlobalSettings.LockByWatchingAdsInterval <= GameTime.ServerTime)) {
                LockByWatchVideoTimeStamp = 0;
                ForceLockedByWatchingVideo = false;
            }
            
            // When the current ads period has run out, a new one is opened and the watch count
            // returns to zero.
            if (DecreaseTimeByAdsSettings != null && CooldownPeriodIsExpired) {
                InitializeWatchingPeriod();
            }
        }

        /// <summary>
        /// Recomputes hint visibility from the workers; the hint object is created only once it
        /// first becomes visible and is never destroyed here.
        /// </summary>
        public void UpdateTrainFighterHintVisibility() {
            bool hintIsVisible = TrainFighterHint.CheckVisibility(_workers);
            if (_trainFighterHint == null) {
                if ( hintIsVisible ) {
                    _trainFighterHint = Main.Instance.GuiFactory.CreateAnchoredUiObject<TrainFighterHint>();
                    _trainFighterHint.FitInRoom(UI.UIUtils.LocationUICanvas, _workers.GetRoom());
                }
            }
            else {
                _trainFighterHint.GetComponent().SetVisible(hintIsVisible);
            }
        }

        /// <summary>
        /// Marks a finished cycle by adding a TrainingCompleteComponent, at most once per unit. It
        /// is skipped when the base stat already reaches the room cap (cap 50 with base 50 gives a
        /// free value of 0) or when the stat is unknown.
        /// </summary>
        private static void CompleteTrainCycle(TrainUnitInfo info) {
            var unit = info.Unit;
            if (unit.GetComponent<TrainingCompleteComponent>() != null) {
                return;
            }

            var stats = unit.GetStats();
            var stat = info.Stat;
            int currStatValue = stats.GetBase(stat).RoundedInt();
            int freeValue = unit.TrainInfo.GetRoomTrainCap() - currStatValue;

            if (freeValue <= 0) {
                return;
            }

            if (info.Stat == UnitStat.UNKNOWN_UNIT_STAT) {
                return;
            }

            TrainingCompleteComponent trainingCompleteComponent = unit.gameObject.AddComponent<TrainingCompleteComponent>();
            trainingCompleteComponent.Init(info, stat);
            // The random events manager is told about the new component only when a location
            // exists.
            if (Game.Instance.Location != null) {
                Game.Instance.Location.RandomEventsManager.UnitGotComponent(unit, trainingCompleteComponent);
            }
        }

        public void Load(RoomEntry roomEntry) {
            _lastDeactivationTime = roomEntry.DeactivationTime;
            // Ads count and period start are restored only when the entry carries ads state;
            // otherwise they keep their current values.
            TrainingRoomEntry trainingEntry = roomEntry.GetExtension<TrainingRoomEntry>(TrainingRoomEntry.Ext);
            if (trainingEntry.HasAdsState) {
                _lastResetAdsTime = trainingEntry.AdsState.LastResetTime;
                _watchingVideoAmount = trainingEntry.AdsState.ShowCount;
            }

            var trainingStateList = trainingEntry.TrainStateList;
            TrainingRoomArticle trainingArticle = _workers.Room.GetExtension<TrainingRoomArticle>(TrainingRoomArticle.Ext);
            foreach (var unit in _workers) {
                // Every worker is attached to the room's training article, including those with no
                // saved cycle.
                unit.TrainInfo.OnAddToTrainingRoom(trainingArticle);
                var savedUnitState = trainingStateList.FirstOrDefault(item => item.UnitId == unit.Id);
                if (savedUnitState == null) {
                    continue;
                }

                // A cycle that finished while offline gets its completion component right away
                // instead of waiting for the next tick.
                unit.TrainInfo.Init(trainingArticle.Stat, savedUnitState.StartTrainTime, savedUnitState.Duration);
                if (unit.TrainInfo.TrainCompleted()) {
                    CompleteTrainCycle(unit.TrainInfo);
                }
            }

            // The lock is recomputed from the stored timestamp with the same expiry rule as
            // UpdateGameTime.
            _forceLocked = LockByWatchVideoTimeStamp + DataHelper.GlobalSettings.LockByWatchingAdsInterval > GameTime.ServerTime;
            UpdateTrainFighterHintVisibility();
        }

        /// <summary>
        /// Only units with a started cycle (start time not negative) are written; the ads state is
        /// always written.
        /// </summary>
        public void Save(RoomEntry builder) {
            var unitsStateList = new List<TrainingRoomEntry.Types.UnitTrainState>();
            foreach (Unit u in _workers) {
                TrainUnitInfo info = u.TrainInfo;
                if (info == null || info.GetTrainStartTime() < 0) {
                    continue;
                }
                var stat = new TrainingRoomEntry.Types.UnitTrainState(info.Unit.Id, info.GetTrainStartTime(), info.Duration);
                unitsStateList.Add(stat);
            }

            var adsState = new TrainingRoomEntry.Types.AdsState(_watchingVideoAmount, _lastResetAdsTime);
            var state = new TrainingRoomEntry(unitsStateList, adsState);
            builder.SetExtension<TrainingRoomEntry>(TrainingRoomEntry.Ext, state);
        }

        /// <summary>
        /// Opens a fresh watching period only when settings exist and the saved one has expired.
        /// </summary>
        public void InitWithRoomProto(Room roomProto) {
            if (DecreaseTimeByAdsSettings != null && CooldownPeriodIsExpired) {
                InitializeWatchingPeriod();
            }
        }

        /// <summary>
        /// Snaps the period start to the latest boundary at or before now. For example, start 1000,
        /// period 3600 and server time 9000 give 1000 + 3600 * (8000 / 3600) = 1000 + 7200 = 8200.
        /// </summary>
        private void InitializeWatchingPeriod() {
            if (DecreaseTimeByAdsSettings != null) {
                var trainCooldownStart = DecreaseTimeByAdsSettings.StartPeriodTime;
                var period = DecreaseTimeByAdsSettings.Period;
                _lastResetAdsTime = trainCooldownStart + period * ((GameTime.ServerTime - trainCooldownStart) / period);

                _watchingVideoAmount = 0;
            }
        }

        /// <summary>
        /// A newly added worker always has its cycle reset; a new cycle starts only if the room is
        /// active, not under construction, and the unit can train here.
        /// </summary>
        public void OnAddWorker(Unit unit) {
            unit.TrainInfo.OnAddToTrainingRoom(_workers.Room.GetExtension<TrainingRoomArticle>(TrainingRoomArticle.Ext));
            unit.TrainInfo.Reset();
            if (_state.IsActive && !this.GetComponent<RoomBase>().IsUnderConstruction() && unit.TrainInfo.CanTrainUnitInRoom()) {
                unit.TrainInfo.StartNewCycle();
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Rooms.Training.Started"));
            }
            UpdateTrainFighterHintVisibility();
            PushNotificationsManager.RequestNotifications();
            if (OnWorkerAdded != null) OnWorkerAdded(unit);
        }

        public void OnRemoveWorker(Unit unit) {
            unit.TrainInfo.OnRemoveFromTrainingRoom();
            UpdateTrainFighterHintVisibility();
            if (OnWorkerRemoved != null) OnWorkerRemoved(unit);
        }

        /// <summary>
        /// Unfinished cycles are dropped when construction starts; completed ones are kept so their
        /// result is not lost.
        /// </summary>
        public void OnConstructionStarted() {
            foreach (var worker in _workers) {
                if (!worker.TrainInfo.TrainCompleted()) 
                    worker.TrainInfo.Reset();
            }
            UpdateTrainFighterHintVisibility();
        }

        /// <summary>
        /// Workers are re-attached to the room's current article, and each unfinished worker that
        /// can train restarts from a fresh cycle.
        /// </summary>
        public void OnConstructionComplete() {
            foreach (Unit worker in _workers) {
                worker.TrainInfo.OnAddToTrainingRoom(_workers.Room.GetExtension<TrainingRoomArticle>(TrainingRoomArticle.Ext));
                var unitcompleted = worker.TrainInfo.TrainCompleted();
                if (!unitcompleted && worker.TrainInfo.CanTrainUnitInRoom()) {
                    worker.TrainInfo.Reset();
                    worker.TrainInfo.StartNewCycle();
                }
            }
            UpdateTrainFighterHintVisibility();
        }

        public void OnInstantUpgrade() {
            foreach (Unit worker in _workers) {
                TryStartNewUnitCycleIfNotTrainingNow(worker);
            }
        }

        /// <summary>
        /// A new cycle starts only when no time is left, the old cycle cannot be completed, and the
        /// unit can train in this room.
        /// </summary>
        private void TryStartNewUnitCycleIfNotTrainingNow(Unit unit) {
            unit.TrainInfo.OnAddToTrainingRoom(_workers.Room.GetExtension<TrainingRoomArticle>(TrainingRoomArticle.Ext));
            if (unit.TrainInfo.GetLeftTime() <= 0 && (!unit.TrainInfo.CanCompeteTrainCycle) && unit.TrainInfo.CanTrainUnitInRoom()) {
                unit.TrainInfo.StartNewCycle();
            }
        }

        public void CancelGrade() {
            UpdateTrainFighterHintVisibility();
        }

        /// <summary>
        /// Moves each stacked room worker's start time forward by the time since the last
        /// deactivation, so that gap does not count as training. For example, deactivated at 5000
        /// with server time 5600, every start time gains 600.
        /// </summary>
        public void OnStack(List<RoomBase> stackedRooms) {
            int deactivationDuration = _lastDeactivationTime <= 0 ? 0 : GameTime.ServerTime - _lastDeactivationTime;
            foreach (RoomBase room in stackedRooms) {
                foreach (Unit unit in room.GetWorkers()) {
                    unit.TrainInfo.SetTrainStartTime(unit.TrainInfo.GetTrainStartTime() + deactivationDuration);
                }
            }
        }

        public void OnUnstack(RoomBase unstackedRoom, bool isSource) {
        }

        public UnitStat GetTrainStat() {
            TrainingRoomArticle article = _workers.Room.GetExtension<TrainingRoomArticle>(TrainingRoomArticle.Ext);
            return article.Stat;
        }


        public void OnWorkerPotentialChanged(Unit worker) {
            TryStartNewUnitCycleIfNotTrainingNow(worker);
        }

   

        /// <summary>
        /// The setter acts only on a real change: it stamps or clears the persisted lock time, then
        /// fires OnForceLockChanged.
        /// </summary>
        public bool ForceLockedByWatchingVideo {
            get {
                return _forceLocked;
            }

            private set {
                if (_forceLocked != value) {
                    _forceLocked = value;
                    if (_forceLocked) {
                        LockByWatchVideoTimeStamp = GameTime.ServerTime;
                    }
                    else {
                        LockByWatchVideoTimeStamp = 0;
                    }
                    if (OnForceLockChanged != null) {
                        OnForceLockChanged();
                    }
                } 
            }
        }

        /// <summary>
        /// Reward handler: it cuts the duration of each worker that CanForceTrain by
        /// TrainingTimeReduction, counts the watch, stores the watch time in memory and account
        /// storage, releases the lock and drops the cancel handler.
        /// </summary>
        public void ApplyTimeDecreaseByWatchingVideo() {
            Logger.Warning("Trying to Apply Notification ");

            if (DecreaseTimeByAdsSettings == null) {
                Logger.Warning("_settings not exists");
                return;
            }

            var timeReduction = TrainingTimeReduction;
            foreach (var item in _workers) {
                if (!item.TrainInfo.CanForceTrain) {
                    continue;
                }

                item.TrainInfo.DecreaseDuration(timeReduction);
            }

            _watchingVideoAmount++;
            LastWatchingTime = GameTime.ServerTime;
            SharedData.AccountDependent.SaveInt(LAST_WATCHING_AD_TIME, LastWatchingTime);
            ForceLockedByWatchingVideo = false;
            AdBrirolorIronSourceVideoManager.Instance.OnRewardVideoCanceled -= OnAdVideoCanceled;
            Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.TrainingDialog.WatchAds.Success", timeReduction  / 60));
        }

        /// <summary>
        /// False without ads settings; otherwise it reflects whether SetAdsDecreaseEnable has been
        /// called.
        /// </summary>
        public bool DecreaseTrainingAvailable {
            get {
                if (DecreaseTimeByAdsSettings == null) {
                    return false;
                }
                return _watchingVideoEnable;
            }
        }

        /// <summary>
        /// Checks run in this order: settings, server stop, ad availability, the lock, then the
        /// count and cooldown limits; each failure shows a message and returns.
        /// </summary>
        public void StartWatchingVideoForTimeDecrease() {
            if (DecreaseTimeByAdsSettings == null) {
                Logger.Warning("Can't start watching video cause settings not exists!");
                return;
            }

            if (!Main.Instance.Session.ServerStop.CanWatchVideo()) {
                Main.Instance.GuiManager.ShowMessage(Main.Instance.Session.ServerStop.GetStopWatchingVideoDescription());
                return;
            }

            AdBrirolorIronSourceVideoManager.Instance.OnRewardVideoCanceled += OnAdVideoCanceled;
            if (!AdBrirolorIronSourceVideoManager.Instance.IsAvailable(DecreaseTimeByAdsSettings.PlacementId)) {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.DecreaseTraining.NotAvailable"));
                return;
            }

            if (ForceLockedByWatchingVideo) {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.DecreaseTrainingLockedByWatchingAds"), ColorUtils.Warning);
                return;
            }

            if (!CanWatchDecreaseVideo) {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.DecreaseTraining.Cooldown"), ColorUtils.Warning);
                return;
            }
            // The lock is taken before the ad is shown, so a second request is refused while the
            // video runs. Workers whose finished cycle can be completed are completed first.
            ForceLockedByWatchingVideo = true;
            foreach (var item in _workers) {
                if (item.TrainInfo.CanCompeteTrainCycle) {
                    item.TrainInfo.CompleteCycle();
                }
            }
            
            AdBrirolorIronSourceVideoManager.Instance.Show(DecreaseTimeByAdsSettings.PlacementId);
        }

        /// <summary>
        /// Reuses OnForceLockChanged so listeners refresh when ad availability changes.
        /// </summary>
        private void OnVideoAvailabilityChanged(bool value) {
            if (OnForceLockChanged != null) {
                OnForceLockChanged();
            }
        }

        /// <summary>
        /// A canceled video unsubscribes itself and releases the lock without granting a reduction.
        /// </summary>
        private void OnAdVideoCanceled() {
            AdBrirolorIronSourceVideoManager.Instance.OnRewardVideoCanceled -= OnAdVideoCanceled;
            ForceLockedByWatchingVideo = false;
        }

        /// <summary>
        /// For example, with MaxAmountInPeriod 3 and three watches already counted, this is false
        /// until InitializeWatchingPeriod zeroes the count.
        /// </summary>
        public bool CanWatchDecreaseVideo {
            get {
                if (DecreaseTimeByAdsSettings == null) {
                    return false;
                }

                return
                    (_watchingVideoAmount < DecreaseTimeByAdsSettings.MaxAmountInPeriod) && WatchingCooldownExpired;
            }
        }

        /// <summary>
        /// True once a full Period has passed since the last period start.
        /// </summary>
        private bool CooldownPeriodIsExpired {
            get {
                if (DecreaseTimeByAdsSettings == null) {
                    return false;
                }

                return (_lastResetAdsTime + DecreaseTimeByAdsSettings.Period <= GameTime.ServerTime);
            }
        }

        /// <summary>
        /// True once ShowCooldown has passed since the last recorded watch.
        /// </summary>
        private bool WatchingCooldownExpired {
            get {
                if (DecreaseTimeByAdsSettings == null) {
                    return false;
                }

                return (LastWatchingTime + DecreaseTimeByAdsSettings.ShowCooldown <= GameTime.ServerTime);
            }
        }

        /// <summary>
        /// Seconds until a video may be watched again. The period reset is reported when the count
        /// limit is reached, else the per-watch cooldown. It returns 0 when already allowed, or when both have expired but the
        /// count limit still blocks.
        /// </summary>
        public int TimeToNextVideo {
            get {
                if (DecreaseTimeByAdsSettings == null) {
                    return 0;
                }
                if (CanWatchDecreaseVideo) {
                    return 0;
                }
                else {
                    if (!CooldownPeriodIsExpired && _watchingVideoAmount >= DecreaseTimeByAdsSettings.MaxAmountInPeriod) {
                        // For example, with Period 3600, a period start of 8200 and server time
                        // 9000, this gives 3600 - 800 = 2800.
                        return DecreaseTimeByAdsSettings.Period - (GameTime.ServerTime - _lastResetAdsTime);
                    }
                    else {
                        if (!WatchingCooldownExpired) {
                            return DecreaseTimeByAdsSettings.ShowCooldown - (GameTime.ServerTime - LastWatchingTime);
                        }
                        else {
                            return 0;
                        }
                    }
                }
            }
        }

        public void SetAdsDecreaseEnable() => _watchingVideoEnable = true;

        /// <summary>
        /// Loaded lazily whenever the cached value is 0; the setter does not persist, so
        /// ApplyTimeDecreaseByWatchingVideo saves the value separately.
        /// </summary>
        private int LastWatchingTime {
            get {
                if (_lastWatchingTimeStamp == 0) {
                    _lastWatchingTimeStamp = SharedData.AccountDependent.LoadInt(LAST_WATCHING_AD_TIME, 0);
                }
                return _lastWatchingTimeStamp;
            }
            set { _lastWatchingTimeStamp = value; }
        }

        /// <summary>
        /// Without settings, CanWatchDecreaseVideo is false, so the expression returns true before
        /// PlacementId is read.
        /// </summary>
        public bool DecreaseByAdsNotAvailiable => !CanWatchDecreaseVideo || ForceLockedByWatchingVideo ||
                                                  !AdBrirolorIronSourceVideoManager.Instance.IsAvailable(DecreaseTimeByAdsSettings.PlacementId);

        /// <summary>
        /// Loaded lazily from account storage; every assignment is written back immediately.
        /// </summary>
        private int LockByWatchVideoTimeStamp {
            get {
                if (_lockByWatchVideoTimeStamp < 0) {
                    _lockByWatchVideoTimeStamp = SharedData.AccountDependent.LoadInt(LOCK_BY_WATCHING_AD_TIME, 0);
                }
                return _lockByWatchVideoTimeStamp;
            }
            set {
                _lockByWatchVideoTimeStamp = value;
                SharedData.AccountDependent.SaveInt(LOCK_BY_WATCHING_AD_TIME, _lockByWatchVideoTimeStamp);
            }
        }


        protected override void OnDestroy() {
            base.OnDestroy();
            // Balances the availability subscription made in Awake.
            AdBrirolorIronSourceVideoManager.Instance.OnAvailabilityChangedEvent -= OnVideoAvailabilityChanged;
        }
    }
}
