/*
 * Tracks the client-side state of a timed portal event for the player's own location. A server
 * response fills in the open and battle-stop times, the remaining resource, rating, levels,
 * spells, shop groups and soul modifier, and the query methods compare those values with
 * GameTime.ServerTime to decide availability. InitAfterOurLocationLoaded subscribes to room and
 * resource events and sets _init, and OnDestroyOurLocation removes those handlers and resets the
 * fields, so the two calls bracket each loaded location. UpdateGameTime checks three one-shot
 * flags in order (started, battles ended, ended) so that each phase event is raised once. While
 * battles run, it also requests fresh state once its tick counter reaches the cooldown.
 * Level-winner and rating-top requests queue a callback, and each matching response dequeues the
 * oldest one, so responses are paired with requests in arrival order.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Sh.Rooms;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.Dialogs;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.Portal;
using Sh.Utils;
using Log = Sh.Utils.Log;

namespace Sh.Portal
{
    public class PortalController : ITimeDependentBehaviour
    {
        /// <summary>
        /// SOUL changes on the location owner are forwarded through OnPortalResourcesChanged and
        /// are read by GetLocationPortalResourceValue.
        /// </summary>
        private const ResourceType PortalResourceType = Settings.ResourceType.SOUL;
        public event Action OnInitFromServer;

        public int ThroneGrade { get; private set; }

        private bool _init;
        /// <summary>
        /// Computed from the throne room grade at init, and set to true when a throne room is
        /// completed at exactly the minimum grade; IsAvailableByThroneRoom returns it directly.
        /// </summary>
        private bool _fitsToThroneRoomGrade;
        /// <summary>
        /// Server time of opening; zero means no open time is known yet, and IsAvailableByTime
        /// treats that as unavailable.
        /// </summary>
        private int _openTime;
        private int _stopBattleTime;
        private int _portalRating;
        /// <summary>
        /// Remaining portal resource, never below zero; battles need it above zero, and
        /// TryPerformBattlesPhaseEnded forces it to zero.
        /// </summary>
        private long _portalResourceRest;
        private long _portalResourceCapacity;
        private readonly List<PortalLevel> _portalLevels = new List<PortalLevel>();
        /// <summary>
        /// One-shot phase flags that only OnDestroyOurLocation clears, so each phase event is
        /// raised at most once per loaded location.
        /// </summary>
        private bool _eventStartedFlag;
        private bool _battlesPhaseEndedFlag;
        private bool _eventEndedFlag;

        private IList<CharacterWithClanInfo> _ratingTopWinners = new List<CharacterWithClanInfo>();
        public event Action OnEventStarted;

        public event Action OnBattlesPhaseEnded;

        public event Action OnEventEnded;
        /// <summary>
        /// A plain delegate field, not an event, so assigning it replaces any existing handler; it
        /// receives the location's current SOUL amount.
        /// </summary>
        public Action<int> OnPortalResourcesChanged;
        public event Action OnStateChanged;
        /// <summary>
        /// FIFO of callbacks waiting for level-winner responses; each GetLevelWinners call adds one
        /// and each response removes the oldest.
        /// </summary>
        private readonly Queue<Action<PortalLevelWinContainer>> _waitingForResponseLevelWinners = new Queue<Action<PortalLevelWinContainer>>();
        private readonly Queue<Action<PortalRatingTopContainer>> _waitingForResponseRatingTop = new Queue<Action<PortalRatingTopContainer>>();
        private readonly Dictionary<int, int> _portalSpells = new Dictionary<int, int>();

        private readonly List<int> _availableShopGroupsList = new List<int>();

        /// <summary>
        /// Counts UpdateGameTime ticks while battles are available; each server state response
        /// resets it to zero.
        /// </summary>
        private int _timeFromLastRequest;
        private float _soulModifier;

        /// <summary>
        /// Number of battle-time ticks after which a state refresh is requested.
        /// </summary>
        private static readonly int PortalRequestCooldown = 60;

        public void InitAfterOurLocationLoaded()
        {
            Game.Instance.Location.Rooms.OnRoomConstructionComplete += OnRoomConstructionComplete;
            // For example, a minimum grade of 3 and a throne room grade of 4 make the portal
            // available by throne room.
            _fitsToThroneRoomGrade =
                Game.Instance.Location.Rooms.GetThroneRoomGrade() >= DataHelper.Portal.GetMinRequiredThroneRoomGrade();

            Game.Instance.Location.LocationOwnerResources.OnResourceChanged += OnResourcesChanged;

            // Until this is set, OnStateChanged is not raised and the phase checks in
            // UpdateGameTime do nothing.
            _init = true;
        }

        public void OnDestroyOurLocation()
        {
            _init = false;

            _openTime = 0;
            _stopBattleTime = 0;
            _portalRating = 0;
            _portalResourceRest = 0;
            _portalResourceCapacity = 0;
            _portalLevels.Clear();
            _ratingTopWinners = new List<CharacterWithClanInfo>();
            _fitsToThroneRoomGrade = false;
            _eventStartedFlag = false;
            _battlesPhaseEndedFlag = false;
            _eventEndedFlag = false;
            _waitingForResponseLevelWinners.Clear();
            _waitingForResponseRatingTop.Clear();
            _availableShopGroupsList.Clear();
            // Reset to 1.0 rather than zero, so IsSoulModifierVisible accepts modifiers of 1.0 and
            // above until a response sets another value.
            _soulModifier = 1.0f;

            // Removes the handlers added in InitAfterOurLocationLoaded; Game.Instance.Location
            // must still be set at this point.
            Game.Instance.Location.Rooms.OnRoomConstructionComplete -= OnRoomConstructionComplete;
            Game.Instance.Location.LocationOwnerResources.OnResourceChanged -= OnResourcesChanged;
        }

        public void InitWithResponse(PortalResponse response)
        {
            _openTime = response.OpenTime;
            _stopBattleTime = response.StopBattlesTime;
            // Limit 1000 and value 300 give a rest of 700; limit 1000 and value 1200 give 0 rather
            // than -200.
            _portalResourceRest = Math.Max(response.Progress.Limit - response.Progress.Value, 0);
            _portalResourceCapacity = response.Progress.Limit;

            _portalRating = response.Rating;

            _portalLevels.Clear();
            foreach (var level in response.LevelsList)
            {
                var item = PortalLevel.CreateForPortal(level);
                _portalLevels.Add(item);
            }

            // Ascending by level number, so the last entry is the highest level; the IsLastWave
            // marking below and FindLast in GetLastAvailableLevel both rely on this order.
            _portalLevels.Sort((left, right) => Math.Sign(left.Level - right.Level));

            if (_portalLevels.Count > 0)
            {
                _portalLevels[_portalLevels.Count - 1].IsLastWave = true;
            }

            // The response's list is stored as is; this code makes no copy of it.
            _ratingTopWinners = response.TopPlayersList;

            _portalSpells.Clear();
            foreach (var spell in response.SpellsList)
            {
                // Indexer assignment, so a duplicated spell id keeps the last count instead of
                // throwing.
                _portalSpells[spell.SpellId] = spell.Count;
            }

            _availableShopGroupsList.Clear();
            _availableShopGroupsList.AddRange(response.AvailableShopGroupsList);

            _soulModifier = response.SoulModifier;

            // Restarts the refresh countdown, so the next request goes out after another
            // PortalRequestCooldown battle ticks.
            _timeFromLastRequest = 0;

            // Raised only once the location is initialized, while OnInitFromServer below is raised
            // regardless of _init.
            if (_init && OnStateChanged != null)
            {
                OnStateChanged();
            }

            // Assigned after OnStateChanged handlers run, so those handlers still read the
            // previous ThroneGrade.
            ThroneGrade = response.ThroneGrade;
            var shop = ShopManager.GetShop<PortalShop>();
            // Loads the global and per-player limited good counts into the portal shop.
            shop.LimitedGoods.Init(response.ShopEntry.GlobalLimitedGoodCountsList,
                response.ShopEntry.PlayerLimitedGoodCountsList);
            if (OnInitFromServer != null)
            {
                OnInitFromServer();
            }
        }

        public void GetLevelWinners(int level, Action<PortalLevelWinContainer> onResultAction)
        {
            // The callback is queued before the request is sent, so it is waiting when the
            // response is handled.
            _waitingForResponseLevelWinners.Enqueue(onResultAction);

            PortalCommands.SendGetPortalLevelWins(level);
        }

        public void OnLevelWinnersResponse([NotNull] FirstPortalLevelWinsResponse response)
        {
            // A response with no waiting callback is logged and dropped.
            if (_waitingForResponseLevelWinners.Count == 0)
            {
                Log.Logger.Warning("[PortalController.InitLevelWinners] something wrong!");
                return;
            }

            var callback = _waitingForResponseLevelWinners.Dequeue();
            var container = new PortalLevelWinContainer(response.CharactersWithClansInfo, response.WinnersList);
            callback(container);
        }


        public void GetTop(Action<PortalRatingTopContainer> onResult)
        {
            _waitingForResponseRatingTop.Enqueue(onResult);

            PortalCommands.SendGetRatingTop();
        }

        public void OnRatingTopResponse([NotNull] PortalFarmersTopResponse response)
        {
            if (_waitingForResponseRatingTop.Count == 0)
            {
                Log.Logger.Warning("[PortalController.OnTopResponse] something wrong!");
                return;
            }

            var callback = _waitingForResponseRatingTop.Dequeue();
            var container = new PortalRatingTopContainer(response.CharactersWithClansInfo, response.EntriesList);
            callback(container);
        }

        private void OnRoomConstructionComplete([NotNull] RoomBase room)
        {
            if (room.Room.Type != Settings.Room.Types.Type.THRONE)
            {
                return;
            }

            // Equality rather than >=: only a completion at exactly the minimum grade sets the
            // flag and requests portal state; grades above it were already covered at init.
            if (room.Room.Grade != DataHelper.Portal.GetMinRequiredThroneRoomGrade())
            {
                return;
            }

            _fitsToThroneRoomGrade = true;
            PortalCommands.SendGetPortalState();
        }

        private int GetPortalCloseTime()
        {
            // With no stop time (zero or less), the close time is measured from now, so it keeps
            // moving forward: a shop phase of 3600 at server time 1000 gives 4600.
            return _stopBattleTime <= 0
                ? GameTime.ServerTime + DataHelper.Portal.GetShopPhaseDuration()
                : _stopBattleTime + DataHelper.Portal.GetShopPhaseDuration();
        }

        public bool IsAvailableByThroneRoom()
        {
            return _fitsToThroneRoomGrade;
        }

        public bool IsAvailableByTime()
        {
            // Both bounds are strict; with open 100, stop 500 and shop phase 200, it is true for
            // server times 101 through 699.
            return _openTime != 0 &&
                   GameTime.ServerTime > _openTime &&
                   GameTime.ServerTime < GetPortalCloseTime();
        }

        public bool IsAvailable()
        {
            return IsAvailableByThroneRoom() && IsAvailableByTime();
        }

        public bool IsBattlesAvailable()
        {
            // Also needs time before the stop time and resource left, so a stop time of zero or an
            // empty rest makes it false.
            return IsAvailable()
                   && GameTime.ServerTime < _stopBattleTime
                   && _portalResourceRest > 0;
        }

        public bool IsShopAvailable()
        {
            return IsAvailable();
        }

        public int GetLocationPortalResourceValue()
        {
            return Game.Instance.Location.LocationOwnerResources.Current[PortalResourceType];
        }

        public int GetSessionOwnerPortalRaing()
        {
            return _portalRating;
        }

        public int GetNextOpenTime()
        {
            // Before opening, this returns the known open time; afterwards it returns open time
            // plus one open period, e.g. open 1000 and period 500 give 1500.
            return GameTime.ServerTime < GetOpenTime()
                ? GetOpenTime()
                : GetOpenTime() + DataHelper.Portal.GetOpenPeriod();
        }

        public int GetOpenTime()
        {
            return _openTime;
        }

        public int GetRestPortalResourceValue()
        {
            return (int) _portalResourceRest;
        }

        public int GetCapacityPortalResourceValue()
        {
            return (int) _portalResourceCapacity;
        }

        public bool IsClosingSoon()
        {
            // True while the event is open with nothing left, including after the battles phase
            // forced the rest to zero.
            return IsAvailable() && _portalResourceRest == 0;
        }

        public int GetEventTimeLeft()
        {
            // Becomes negative once the close time has passed.
            return GetPortalCloseTime() - GameTime.ServerTime;
        }


        public List<PortalLevel> GetLevels()
        {
            // Returns the internal list itself, so changes made by callers alter the controller's
            // state.
            return _portalLevels;
        }

        public PortalLevel GetLastAvailableLevel()
        {
            // The highest opened level, given the ascending sort, or null when none is opened; it
            // uses IsOpened, so battle availability does not affect the result.
            return _portalLevels.FindLast(level => level.IsOpened);
        }

        public IList<CharacterWithClanInfo> GetRatingTopWinners()
        {
            return _ratingTopWinners;
        }

        public void AddPortalSpell(int spellId, int count)
        {
            // Adds to an existing count, and an unknown id starts at the given count.
            if (_portalSpells.ContainsKey(spellId))
            {
                _portalSpells[spellId] = _portalSpells[spellId] + count;
            }
            else
            {
                _portalSpells[spellId] = count;
            }
        }

        public int GetPortalSpellCount(int spellId)
        {
            // Ids that were never added count as zero.
            return !_portalSpells.ContainsKey(spellId) ? 0 : _portalSpells[spellId];
        }

        private void TryPerformEventEnded()
        {
            // Ending is detected only after the start was seen, and only once.
            if (!_init || _eventEndedFlag || !_eventStartedFlag)
            {
                return;
            }

            // This fires only after the event has started, on the first tick it is unavailable.
            _eventEndedFlag = !IsAvailable();
            if (_eventEndedFlag && OnEventEnded != null)
            {
                OnEventEnded();
            }
        }

        private void TryPerformEventStarted()
        {
            if (!_init || _eventStartedFlag)
            {
                return;
            }

            // Becomes true on the first initialized tick where the portal is available, and then
            // stays true because the guard returns early.
            _eventStartedFlag = IsAvailable();
            if (_eventStartedFlag && OnEventStarted != null)
            {
                OnEventStarted();
            }
        }

        private void TryPerformBattlesPhaseEnded()
        {
            // Checked only while the portal is open, so nothing fires for a tick outside the open
            // window.
            if (!_init || _battlesPhaseEndedFlag || !IsAvailable())
            {
                return;
            }

            // Once battles become unavailable, rest is zeroed, which keeps IsBattlesAvailable
            // false and makes IsClosingSoon true for the rest of the event.
            _battlesPhaseEndedFlag = !IsBattlesAvailable();
            if (_battlesPhaseEndedFlag)
            {
                _portalResourceRest = 0;

                if (OnBattlesPhaseEnded != null)
                {
                    OnBattlesPhaseEnded();
                }
            }
        }

        public void UpdateGameTime()
        {
            // The order lets a tick where the portal is open but battles are already over raise
            // started and then battles-ended; ended cannot fire before started.
            TryPerformEventStarted();
            TryPerformBattlesPhaseEnded();
            TryPerformEventEnded();

            if (_init && IsBattlesAvailable())
            {
                _timeFromLastRequest++;

                // Equality check: the request goes out once when the counter reaches the cooldown;
                // the counter then keeps growing until InitWithResponse resets it, so no further
                // request is sent before a response.
                if (_timeFromLastRequest == PortalRequestCooldown)
                {
                    PortalCommands.SendGetPortalState();
                }
            }
        }

        public TimeDependentType GetTimeDependentType()
        {
            return TimeDependentType.LocationBehaviour;
        }

        public int GetTimeDependentId()
        {
            return (int) TimeDependentId.Portal;
        }

        private void OnResourcesChanged(ResourceType type)
        {
            // Ignores other resource types, and does nothing when no handler is assigned.
            if (type != PortalResourceType || OnPortalResourcesChanged == null)
            {
                return;
            }

            OnPortalResourcesChanged(GetLocationPortalResourceValue());
        }

        public bool TryShowTravelInfo(PortalLevel level)
        {
            // A null or unavailable level shows a message instead of the dialog; the message
            // depends on whether battles are running at all, and the method returns false.
            if (level == null || !level.IsAvailable)
            {
                Main.Instance.GuiManager.ShowMessage(!Main.Instance.Session.TravelMap.Portal.IsBattlesAvailable()
                    ? Localization.Get("LID.Portal.Level.Battles.NotAvailable")
                    : Localization.Get("LID.Portal.Level.NotAvailable"));
                return false;
            }

            var dialog = Main.Instance.GuiManager.ShowDialog<TravelInfoDialog>();
            dialog.InitPortal(level);
            return true;
        }

        public bool IsShopGroupVisible(int group)
        {
            // Group 0 is always visible; other groups are visible only if the last response listed
            // them.
            return group == 0 || _availableShopGroupsList.Contains(group);
        }

        public bool IsSoulModifierVisible(float soulModifier)
        {
            // Visible when the given modifier is at least the current one, e.g. current 1.5
            // accepts 1.5 and 2.0 but not 1.0.
            return soulModifier >= _soulModifier;
        }

        public float GetCurrentSoulModifier()
        {
            return _soulModifier;
        }

        public void SetCurrenSoulModifier(float modifier)
        {
            _soulModifier = modifier;
        }

        public Dictionary<int, int> GetPortalSpells()
        {
            return _portalSpells;
        }

        public void TryOpenUi()
        {
            // The throne room check comes first, so a location below the grade gets that message
            // even when the event has also ended.
            if (!Main.Instance.Session.TravelMap.Portal.IsAvailableByThroneRoom())
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Portal.Event.NotAvailableByThroneRoom"));
                return;
            }

            if (!Main.Instance.Session.TravelMap.Portal.IsAvailableByTime())
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Portal.Event.Ended"));
                return;
            }

            Main.Instance.GuiManager.ShowDialog<PortalDialog>();
        }
    }
}
