/*
 * Holds and wires together the managers that make up one game location: rooms, units, obstacles,
 * animals, auto-clickers, happiness, levels, quests and more. The constructor only creates those
 * managers. Init then fills them from LocationData in a fixed order and calls abstract hooks that
 * each concrete location type supplies. Changes to the room graph are gathered into one coroutine
 * that refreshes furniture at the end of a frame, and OnDestroy disposes the managers and stops
 * that coroutine. The class also caches fetched player profiles and switches editor mode on units,
 * animals and auto-clickers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Scripts.UnityUI.Dialogs.RateMe;
using Sh.Activities;
using Sh.Animals;
using Sh.BattleMap;
using Sh.Defence;
using Sh.Location;
using Sh.Location.AutoClicker;
using Sh.Location.QueuedObjectsManagement;
using Sh.Player;
using Sh.Quests;
using Sh.Rooms;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Storage;
using Sh.Trophy;
using Sh.Tutorial;
using Sh.Units;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs.News;
using Sh.UnityUI.GuiSystem;
using Sh.UI.BattleMap;
using Sh.Utils;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;
using AutoClicker = Sh.Location.AutoClicker.AutoClicker;

namespace Sh
{
    public abstract class BaseLocation
    {
        public abstract LocationType Type { get; }

        /// <summary>
        /// Init calls these hooks in this order: PrepareInit, CreateLocationDefencesDisplay,
        /// InitLevelManager, InitHappiness, LoadUnits (inside InitLocationObjects), InitStorage,
        /// InitResources, OnInitComplete.
        /// </summary>
        protected abstract void PrepareInit(LocationData locationData);
        protected abstract void InitLevelManager(LocationData locationData);
        protected abstract LocationDefencesDisplay CreateLocationDefencesDisplay();
        protected abstract void InitHappiness(LocationData locationData);
        protected abstract void InitStorage(LocationData locationData);
        protected abstract void LoadUnits(LocationData locationData);
        protected abstract void InitResources(LocationData locationData);
        protected abstract void OnInitComplete(LocationData data);
        public abstract void OnConstructionComplete(RoomBase room, RoomEntry.Types.BuildType buildType, bool instant);
        /// <summary>
        /// Called by Update each time, after the state manager has updated.
        /// </summary>
        protected abstract void OnUpdate();

        private readonly HappinessManager _happiness;

        private readonly RateMeDialogController _rateMeController;
        public readonly LocationOwner Owner;
        
        public LocationResourcesCollection OurResources { get; protected set; }
        /// <summary>
        /// Only subclasses assign this. RecountRooms dereferences it during Init, so a subclass
        /// must set it before InitLocationObjects reaches RecountRooms.
        /// </summary>
        public LocationResourcesCollection LocationOwnerResources { get; protected set; }

        public UnitsCounter UnitsCounter { get; private set; }

        public ItemStorage Storage { get; private set; }

        public LocationActivityManager ActivityManager { get; private set; }

        public RoomsManager Rooms { get; private set; }
        public UnitsManager Units { get; private set; }
        public ObstaclesManager Obstacles { get; private set; }
        public AnimalsManager Animals { get; private set; }
        public AutoClickerCollection AutoClickers { get; private set; }
        public SelectablesManager Selectables { get; private set; }
        public LocationEditor Editor { get; private set; }
        public LocationStateManager StateManager { get; private set; }
        public IHappinessManager Happiness { get { return _happiness; } }
        public QuestsManager Quests { get; private set; }
        /// <summary>
        /// Loaded from the location data in Init and writable from outside afterwards.
        /// </summary>
        public int DepartedUnitsCount { get; set; }

        public LevelManager LevelManager { get; private set; }
        public RandomEventsManager RandomEventsManager { get; private set; }
        public InvasionController Invasions { get; private set; }
        public RoomPartsBatcher Batcher { get; private set; } 
        
        /// <summary>
        /// Loaded in Init and raised by AddWorker, one at a time, up to the data-defined maximum.
        /// </summary>
        public int WorkersCount { get; private set; }

        public LocationDefencesDisplay Defences { get { return _defences; } }

        /// <summary>
        /// Holds the pending furniture refresh, so OnDestroy can stop it.
        /// </summary>
        private IEnumerator _onRoomChangedCoroutine;
        /// <summary>
        /// True while a furniture refresh is scheduled or running. The graph change handler uses it
        /// to keep at most one refresh in flight, and OnRoomsChanged clears it when the pass is
        /// done.
        /// </summary>
        private bool _isLocationGraphChanged;

        private LocationDefencesDisplay _defences;

        private readonly IMutableScreenManager _screenManager;

        /// <summary>
        /// Set at the start of Init. InitGameTimeDependedBehaviours registers behaviours with it
        /// later in Init.
        /// </summary>
        protected ITimeDependedObjectsCollection _timeDependedObjectsCollection;

        /// <summary>
        /// Cache of profiles fetched through GetProfile, holding at most one per character id; each
        /// is disposed in OnDestroy.
        /// </summary>
        private readonly List<ProfileData> _profiles;
        public TrophyManager TrophyManager { get; private set; }

        public CustomizeCastleManager CustomizeCastleManager { get; private set; }
        
        private readonly LocationObjectsQueue _locationObjectsQueue;

        public ILocationObjectsQueue Queue { get { return _locationObjectsQueue; } }

        public BattleMapViewController BattleMapViews { get; protected set; }

        public NewsController News { get; private set; }
        
        public UnitsSoundsManager UnitsSounds { get; private set; }
        
        /// <summary>
        /// Server time taken when Init starts.
        /// </summary>
        public int CreateTime { get; private set; }

        /// <summary>
        /// Creates empty managers that Init fills later. Rooms and Editor are built before Animals
        /// and RandomEventsManager, which receive them, and Main.Instance must already exist
        /// because its session tutorial is passed in. UnitsSounds is created at the end of Init,
        /// not here.
        /// </summary>
        protected BaseLocation(IMutableScreenManager screenManager, CustomizeCastleManager customizeCastle)
        {
            _screenManager = screenManager;
            Owner = new LocationOwner();
            _locationObjectsQueue = new LocationObjectsQueue();

            UnitsCounter = new UnitsCounter();

            Storage = new ItemStorage();

            ActivityManager = new LocationActivityManager();

            Rooms = new RoomsManager();
            Obstacles = new ObstaclesManager();
            Units = new UnitsManager();
            Selectables = new SelectablesManager();
            Editor = new LocationEditor(_screenManager);
            Animals = new AnimalsManager(Rooms);
            AutoClickers = new AutoClickerCollection();
            Batcher = new RoomPartsBatcher();

            _rateMeController = new RateMeDialogController();
            News = new NewsController();
            StateManager = new LocationStateManager();
            _happiness = new HappinessManager();
            LevelManager = new LevelManager();
            Quests = new QuestsManager();
            Invasions = new InvasionController();
            RandomEventsManager = new RandomEventsManager(Editor, Rooms, Main.Instance.Session.Tutorial);

            _profiles = new List<ProfileData>();
            TrophyManager = new TrophyManager();
            CustomizeCastleManager = customizeCastle;
        }

        /// <summary>
        /// Removes the handler that re-enables batching, for the case where rooms loading never
        /// completed.
        /// </summary>
        public void OnBeforeDestruction()
        {
            Rooms.OnRoomsLoadingComplete -= RoomsLoadingCompleteEventHandler;
        }

        /// <summary>
        /// Expects Init to have run to the end, because UnitsSounds is assigned only there.
        /// </summary>
        public virtual void OnDestroy()
        {
            Quests.Clear();
            RandomEventsManager.Dispose();

            foreach (ProfileData profile in _profiles)
            {
                profile.Dispose();
            }

            // Main.Instance may already be gone here, for example during application shutdown.
            if (Main.Instance != null)
                Main.Instance.Session.Tutorial.TryStopTutorial(StopTutorialReason.DestroyLocation);

            // Stops a pending furniture refresh before Rooms is destroyed further down, since the
            // coroutine walks the rooms.
            if (Main.Instance != null && _onRoomChangedCoroutine != null)
            {
                Main.Instance.StopCoroutine(_onRoomChangedCoroutine);
                _onRoomChangedCoroutine = null;
            }

            _rateMeController.Destroy();
            Rooms.OnDestroy();
            UnitsSounds.Destroy();

            foreach (AutoClicker t in AutoClickers)
            {
                t.Destroy();
            }

            TrophyManager.Dispose();
            StateManager.Destroy();
            News.Dispose();
            CustomizeCastleManager.Dispose();
            _locationObjectsQueue.Dispose();
            Invasions.Dispose();
        }

        /// <summary>
        /// Runs the whole load between the error handler's start and finish markers. The owner is
        /// loaded before PrepareInit, and the state manager gets its first state before any objects
        /// exist. Resources are set up only after rooms and units are placed. Happiness is
        /// registered as time-dependent just before OnInitComplete, and the view is marked dirty
        /// last so it redraws with everything loaded.
        /// </summary>
        public void Init(ILocationState state, LocationData data, ITimeDependedObjectsCollection timeDependedObjectsCollection)
        {
            ErrorHandler.Instance.GetState().StartInitLocation();
            
            _timeDependedObjectsCollection = timeDependedObjectsCollection;            
            CreateTime = GameTime.ServerTime;
            // The units queue must be ready before LoadUnits adds units.
            Units.InitQueue();

            Owner.Load(data.Character, data.Clan);
            
            PrepareInit(data);
            
            StateManager.Init(state, _screenManager);
            
            WorkersCount = data.Location.WorkersCount;
            DepartedUnitsCount = data.Location.DepartedUnitsCount;
            // Room ids are reset before LoadRooms adds rooms from the entries.
            Rooms.ResetRoomsId();
            Obstacles.InitConstructionEvent();
            
            _defences = CreateLocationDefencesDisplay();

            InitLevelManager(data);
            InitHappiness(data);
            InitLocationObjects(data);
            InitStorage(data);
            InitResources(data);
            InitGameTimeDependedBehaviours();

            OnInitComplete(data);
            UnitsSounds = new UnitsSoundsManager();

            Game.Instance.GetLocationView().SetDirty(true);
            ErrorHandler.Instance.GetState().FinishInitLocation();
        }

        /// <summary>
        /// The order matters. Rooms are created first so InitRoomsAndUnits can look them up by id,
        /// and units are loaded before their movement is told that room states are in. RecountRooms
        /// runs once rooms exist, and animals come after because AnimalsManager was built on Rooms.
        /// </summary>
        private void InitLocationObjects(LocationData locationData)
        {
            LoadRooms(locationData);
            LoadUnits(locationData);
            LoadObstacles(locationData);
            InitRoomsAndUnits(locationData);
            RecountRooms();
            LoadAnimals(locationData);
            LoadAutoClickers(locationData);

            // A change starts a refresh only if none is pending. Later changes in the same frame
            // are absorbed, because the coroutine waits for the end of the frame and then updates
            // every room.
            Rooms.LocationGraph.OnChanged += () =>
            {
                if (_isLocationGraphChanged)
                    return;

                _isLocationGraphChanged = true;

                _onRoomChangedCoroutine = OnRoomsChanged();
                Main.Instance.StartCoroutine(_onRoomChangedCoroutine);
            };

            // Schedules one refresh at once for the freshly loaded rooms; setting the flag first
            // keeps the handler from starting a second one meanwhile.
            _isLocationGraphChanged = true;
            _onRoomChangedCoroutine = OnRoomsChanged();
            Main.Instance.StartCoroutine(_onRoomChangedCoroutine);
        }

        private void LoadObstacles(LocationData locationData)
        {
            Obstacles.SetObstacleEntries(locationData.Location.ObstaclesList);
        }

        private void LoadRooms(LocationData locationData)
        {
            foreach (RoomEntry room in locationData.Location.RoomsList)
            {
                Rooms.AddRoomFromEntry(room);
            }
        }

        private void LoadAnimals(LocationData locationData)
        {
            foreach (AnimalEntry animal in locationData.Location.AnimalsList)
            {
                Animals.LoadAnimal(animal);
            }
        }

        private void LoadAutoClickers(LocationData locationData)
        {
            AutoClickers.AddRange(locationData.Location.AutoClickersList);
        }

        /// <summary>
        /// Batching is off while each room's state holders restore saved state, and
        /// RoomsLoadingCompleteEventHandler turns it back on once Rooms reports loading complete.
        /// An entry whose room can't be found is logged and skipped. Unit movement hears about
        /// loaded room states only after every room has been restored.
        /// </summary>
        private void InitRoomsAndUnits(LocationData locationData)
        {
            Batcher.DisableBatching();

            foreach (RoomEntry roomEntry in locationData.Location.RoomsList)
            {
                RoomBase room = Rooms.GetRoomById(roomEntry.Id);
                if (room == null)
                {
                    Logger.Error("Cannot find room " + roomEntry.Id);
                    continue;
                }

                // A room can carry several state holders, and each one loads its own part from the
                // same entry.
                IRoomStateHolder[] stateHolders = room.GetComponents<IRoomStateHolder>();
                foreach (IRoomStateHolder stateHolder in stateHolders)
                {
                    stateHolder.Load(roomEntry);
                }
            }
            
            Rooms.OnRoomsLoadingComplete += RoomsLoadingCompleteEventHandler;

            foreach (Unit unit in Units)
            {
                unit.GetMovement().AfterLoadRoomStates();
            }
        }

        /// <summary>
        /// Unsubscribes itself first, so batching is re-enabled only once per Init.
        /// </summary>
        private void RoomsLoadingCompleteEventHandler()
        {
            Rooms.OnRoomsLoadingComplete -= RoomsLoadingCompleteEventHandler;
            Batcher.EnableBatching();
        }

        /// <summary>
        /// Recomputes the unit cap and the owner's room-based resources from the rooms currently
        /// present.
        /// </summary>
        public void RecountRooms()
        {
            UnitsCounter.RecountMaxUnitsCount();
            LocationOwnerResources.RecountRooms();
        }

        /// <summary>
        /// If the flag is already false when the coroutine starts, it exits without work. Otherwise
        /// it waits for the end of the frame, updates furniture only in rooms inside the location
        /// bounds, then clears the flag so the next graph change can schedule a new pass.
        /// </summary>
        private IEnumerator OnRoomsChanged()
        {
            if (!_isLocationGraphChanged)
                yield break;

            yield return new WaitForEndOfFrame();

            foreach (RoomBase room in Rooms)
            {
                if (LocationUtils.InLocationBounds(room))
                    room.GetFurniture().UpdateFurniture();
            }

            _isLocationGraphChanged = false;
        }

        /// <summary>
        /// The base registers only happiness; an override that doesn't call base leaves happiness
        /// unregistered, and UpdateGameTime then isn't called on it by this collection.
        /// </summary>
        protected virtual void InitGameTimeDependedBehaviours()
        {
            _timeDependedObjectsCollection.AddBehaviour(_happiness);
        }

        public void Update()
        {
            StateManager.Update();
            OnUpdate();
        }

        public void SetState(ILocationState state)
        {
            StateManager.SetState(state);
        }

        public ILocationState GetState()
        {
            return StateManager.GetState();
        }

        /// <summary>
        /// At the cap it logs and leaves the count unchanged. Otherwise it adds one worker and
        /// refreshes the worker display on the main screen.
        /// </summary>
        public void AddWorker()
        {
            if (WorkersCount >= DataHelper.GetMaxPossibleWorkersCount())
            {
                Logger.Error("BaseLocation.AddWorker already at max");
                return;
            }

            WorkersCount++;
            Game.Instance.GetMainScreen().RefreshWorkers();
        }

        public void SetEditorState(bool editorEnabled)
        {
            if (editorEnabled)
                OnOpenEditor();
            else
                OnCloseEditor();
        }

        private void OnOpenEditor()
        {
            Units.SetEditorState(true);
            Animals.SetEditorState(true);

            foreach (AutoClicker c in AutoClickers)
            {
                c.SetEditorState(true);
            }
        }

        private void OnCloseEditor()
        {
            Units.SetEditorState(false);
            Animals.SetEditorState(false);

            foreach (AutoClicker c in AutoClickers.ToList())
            {
                c.SetEditorState(false);
            }
        }

        /// <summary>
        /// Drops the cached profile of the current player (Game.Id), so the next GetProfile for
        /// that id goes to the server. Removing the first match is enough, because GetProfile never
        /// caches two profiles with the same id.
        /// </summary>
        public void ClearOwnerProfileInfo()
        {
            for (int i = 0; i < _profiles.Count; i++)
            {
                ProfileData profile = _profiles[i];
                if (profile.Character.Id == Game.Id)
                {
                    _profiles.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// With no location changes, a cached profile for the id is refreshed and handed back at
        /// once. On a cache miss, or whenever location changes are given, it asks the server
        /// through ProfileCommands. A result fetched without changes is cached unless that id is
        /// already present; results for copied location changes are never cached. The callback may
        /// be null.
        /// </summary>
        public void GetProfile(int characterId, CopiedLocationChanges locationChanges, Action<ProfileData> onGetProfile)
        {
            foreach (ProfileData profile in _profiles)
            {
                // A request that carries location changes skips the cache entirely.
                if (profile.Character.Id != characterId || locationChanges != null)
                    continue;

                profile.Refresh();
                if (onGetProfile != null)
                    onGetProfile(profile);
                return;
            }

            ProfileCommands.GetProfile(characterId, locationChanges, delegate(ProfileData profile)
            {
                if (locationChanges == null && _profiles.All(e => e.Character.Id != profile.Character.Id))
                    _profiles.Add(profile);

                if (onGetProfile != null)
                    onGetProfile(profile);
            });
        }

        public void PauseAllActivity()
        {
            AutoClickers.PauseAllActivity();
        }

        /// <summary>
        /// Editor access needs a throne room grade of at least 3: grade 2 gives false, grade 3
        /// gives true.
        /// </summary>
        public bool EditorIsAvailableByThroneRoomGrade()
        {
            return Rooms.GetThroneRoomGrade() >= 3;
        }
    }
}
