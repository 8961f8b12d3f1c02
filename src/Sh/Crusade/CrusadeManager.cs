/*
 * Tracks the crusade feature outside battle: whether it is enabled, whether a crusade is active,
 * the next attempt, price, reset time and battle counts. All of these come from the short state
 * the server sends. Premium changes, a finished throne room and passing the reset time each ask
 * the server for a new short state, and ProcessShortState applies the reply and raises
 * ShortStateUpdated. Opening the crusade routes to a message, the crusade scene or the crusade
 * dialog. Starting one charges the price locally, hands player and resource data to the
 * CrusadeEntityManager in Active, and then switches scene.
 */
using System;
using System.Linq;
using Sh.Rooms;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.Settings;
using static Sh.Settings.Resources.Types;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs.Crusade.CreateSquad;
using UnityEngine;

namespace Sh.Crusade {
    public class CrusadeManager : ITimeDependentBehaviour {
        private bool _enabled;
        private int _nextAttempt;
        private bool _hasActive;
        /// <summary>
        /// Created on first read of PreviousSquad and kept afterwards.
        /// </summary>
        private CrusadePreviousSquadManager _previousSquad;

        public CrusadeManager() {
            Active = new CrusadeEntityManager();
            PeriodsInfo = new CrusadeTopPeriodsInfo();
            // Location handlers add or remove the premium and room subscriptions; Dispose removes
            // both pairs.
            AfterLocationLoadedCommands.Instance.AfterOurLocationLoaded += new Action(OnAfterOurLocationLoaded);
            AfterLocationLoadedCommands.Instance.BeforeLocationDestruction += new Action(OnBeforeLocationDestroyed);
        }

        public event Action ShortStateUpdated;

        public event Action ShortStateExpired;

        public CrusadePreviousSquadManager PreviousSquad
        {
            get
            {
                CrusadePreviousSquadManager result;
                if ((result = _previousSquad) == null)
                {
                    result = (_previousSquad = new CrusadePreviousSquadManager());
                }
                return result;
            }
        }

        public int ResetTime { get; private set; }

        public ResourceValue Price { get; private set; }

        public CrusadeEntityManager Active { get; private set; }

        public CrusadeTopPeriodsInfo PeriodsInfo { get; private set; }

        public bool IsEnabled {
            get {
                return _enabled;
            }
        }

        public bool HasActive {
            get {
                return _hasActive;
            }
        }

        public int TotalBattleCount { get; private set; }

        public int WinBattleCount { get; private set; }

        public bool IsPromoAvailable { get; private set; }

        public void Dispose() {
            AfterLocationLoadedCommands.Instance.AfterOurLocationLoaded -= new Action(OnAfterOurLocationLoaded);
            AfterLocationLoadedCommands.Instance.BeforeLocationDestruction -= new Action(OnBeforeLocationDestroyed);
            if (Game.IsOurNormalLocation()) {
                Main.Instance.Session.PremiumState.PremiumChanged -= new Action(OnPremiumChanged);
                Game.Instance.Location.Rooms.OnRoomConstructionComplete -= new Action<RoomBase>(OnRoomConstructionComplete);
            }
        }

        private void OnAfterOurLocationLoaded() {
            if (Game.IsOurNormalLocation()) {
                Main.Instance.Session.PremiumState.PremiumChanged += new Action(OnPremiumChanged);
                Game.Instance.Location.Rooms.OnRoomConstructionComplete += new Action<RoomBase>(OnRoomConstructionComplete);
            }
        }

        private void OnBeforeLocationDestroyed() {
            if (Game.IsOurNormalLocation()) {
                Main.Instance.Session.PremiumState.PremiumChanged -= new Action(OnPremiumChanged);
                Game.Instance.Location.Rooms.OnRoomConstructionComplete -= new Action<RoomBase>(OnRoomConstructionComplete);
            }
        }

        /// <summary>
        /// Uses the current throne grade and the next attempt number from the last short state.
        /// </summary>
        public bool AttemptCanBeFree() {
            return DataHelper.Crusade.IsAttemptFreeForPremium(Game.Instance.Location.Rooms.GetThroneRoomGrade(), _nextAttempt);
        }

        /// <summary>
        /// When a price is known it is deducted as an inverted collection. Player info and
        /// resources are then passed to Active before the scene change.
        /// </summary>
        public void StartCrusade(CreateCrusadeSquadBuilder builder) {
            if (Price != null) {
                Game.Instance.Location.LocationOwnerResources.DeltaResources(new ResourcesCollection(Price.Type, Price.Value).Invert());
            }
            UpdateLocationData();
            Main.Instance.SceneController.GoToCrusade(new StartCrusadeTask(builder));
        }

        /// <summary>
        /// Every field is replaced from the server state. A NextAttempt of 0 is stored as 1. If the
        /// crusade is now disabled while its dialog is open, the dialogs close and a message
        /// explains why. Listeners are told last, after all values are in place.
        /// </summary>
        public void ProcessShortState(CrusadeShortStateResponse ext) {
            CrusadeShortState state = ext.State;
            _enabled = state.Enabled;
            _nextAttempt = state.NextAttempt != 0 ? state.NextAttempt : 1;
            _hasActive = state.HasActiveCrusade;
            Price = state.Price;
            ResetTime = state.ResetTime;
            TotalBattleCount = state.BattleCount;
            WinBattleCount = state.BattleWinCount;
            IsPromoAvailable = state.IsPromoAvailable;
            PeriodsInfo.SetFakePeriodTime(state.FakeTopRewardsPeriodEnd);
            PeriodsInfo.UpdateTopPeriods(state.CurrentPeriod, state.PrevPeriodStartTime);
            ShopManager.GetShop<CrusadeShop>().SetCurrentThroneRoomGrade(state.Throne);
            if (!_enabled && Main.Instance.GuiManager.HasDialog<CrusadeDialog>()) {
                Main.Instance.GuiManager.CloseActiveDialogs();
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Crusade.Disabled", new object[0]));
            }
            if (ShortStateUpdated != null) {
                ShortStateUpdated();
            }
        }

        private void OnPremiumChanged() {
            UpdateShortState();
        }

        private void OnRoomConstructionComplete(RoomBase room) {
            if (room.Room.Type != Room.Types.Type.THRONE) {
                return;
            }
            UpdateShortState();
        }

        /// <summary>
        /// ResetTime is zeroed before the request, so UpdateGameTime stops firing on each tick
        /// until the reply sets a new reset time. Listeners hear of the expiry before the request
        /// goes out.
        /// </summary>
        public void UpdateShortState() {
            ResetTime = 0;
            if (ShortStateExpired != null) {
                ShortStateExpired();
            }
            CrusadeCommands.RequestShortState();
        }

        /// <summary>
        /// A full state only refreshes the active crusade; the short-state fields stay as they
        /// were.
        /// </summary>
        public void ProcessState(CrusadeFullStateResponse ext) {
            Active.Init(ext.State);
        }

        private void UpdateLocationData() {
            Active.SetPlayerInfo(Main.Instance.Session.Owner.Name, Main.Instance.Session.Owner.Level, Main.Instance.Session.ClanManager.GetPlayerClanSafe());
            Active.UpdateResources(Game.Instance.Location.OurResources.Current, Game.Instance.Location.OurResources.Max);
        }

        public bool IsRestrictedByThroneRoom() {
            return Game.Instance.Location.Rooms.GetThroneRoomGrade() < DataHelper.Crusade.MinThroneRoomGrade;
        }

        /// <summary>
        /// Checks run in order: throne grade, then enabled, then an active crusade. An active
        /// crusade skips the dialog and loads the crusade scene with a state request. Only when all
        /// checks pass does the dialog open.
        /// </summary>
        public void TryOpenUi() {
            if (IsRestrictedByThroneRoom()) {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Crusade.UnavailableByThroneRoom", new object[]
                {
                    DataHelper.Crusade.MinThroneRoomGrade
                }));
                return;
            }
            if (!_enabled) {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Crusade.Disabled", new object[0]));
                return;
            }
            if (_hasActive) {
                UpdateLocationData();
                Main.Instance.SceneController.GoToCrusade(new RequestCrusadeStateTask());
                return;
            }
            Main.Instance.GuiManager.ShowDialog<CrusadeDialog>();
        }

        /// <summary>
        /// Restores normal time scale and clears the battle before reloading the crusade scene with
        /// a state request.
        /// </summary>
        public void ReturnFromReplay() {
            Time.timeScale = 1f;
            Main.Instance.BattleState.ClearBattle();
            Main.Instance.SceneController.GoToCrusade(new RequestCrusadeStateTask());
        }

        /// <summary>
        /// Top periods advance on every tick. A ResetTime of 0 means no reset is pending. Otherwise
        /// a new short state is requested once server time passes it.
        /// </summary>
        public void UpdateGameTime() {
            PeriodsInfo.UpdateGameTime();
            if (ResetTime == 0 || GameTime.ServerTime <= ResetTime) {
                return;
            }
            UpdateShortState();
        }

        public TimeDependentType GetTimeDependentType() {
            return TimeDependentType.SessionBehaviour;
        }

        public int GetTimeDependentId() {
            return 20;
        }
    }
}
