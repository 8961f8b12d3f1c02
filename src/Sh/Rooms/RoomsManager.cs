/*
 * Keeps the real rooms of a location in one list and the editor's copies in another, and places
 * both in a LocationGraph that answers "which room is at this point" for every cell lookup.
 * Loading, unstacking, buying and editor calls all create rooms through CreateRoomObject, which
 * tracks the highest id and counts real rooms whose graphics are still loading. Purchase,
 * completion and cancel change local state, tell the server, and end with Location.RecountRooms.
 * Stacking merges a touching run of finished rooms of one article and grade into its leftmost
 * room. The constructor subscribes to session feature events and OnDestroy removes those handlers,
 * so OnDestroy must be called when the manager is dropped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Settings;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;
using RoomType = Sh.Settings.Room.Types.Type;

namespace Sh.Rooms
{
    /// <summary>
    /// The rooms of a location: the real ones (enumerated), the editor's fake copies, and the
    /// location graph that both are placed in. Rooms stand on a grid of cells 2 m wide and floors
    /// 4 m high; a room's position is its lower-left corner.
    /// </summary>
    public class RoomsManager : IEnumerable<RoomBase>
    {
        /// <summary>
        /// Rooms taken out of the layout (the editor's extracted rooms) are parked here, outside
        /// every location bound.
        /// </summary>
        private static readonly Vector3 ExtractedPosition = new Vector3(-10000f, -10000f, 0f);

        /// <summary>
        /// Result of GetPossibleStackInfo: root is the leftmost room of the run, roomProto is the
        /// proto for the run's summed stack size, and rooms holds every other member; TryStack
        /// removes those.
        /// </summary>
        public struct PossibleStackInfo
        {
            public RoomBase root;
            public Settings.Room roomProto;
            public List<RoomBase> rooms;
        }

        /// <summary>
        /// Only _rooms is enumerated and searched by the Get and Find methods, but fakes go into
        /// LocationGraph too, so position lookups can return a fake.
        /// </summary>
        private readonly List<RoomBase> _rooms = new List<RoomBase>();
        private readonly List<RoomBase> _fakes = new List<RoomBase>();
        /// <summary>
        /// Raised by CreateRoomObject to any larger id it sees, so ++_lastRoomId is above every
        /// created room: after loading ids 3 and 7, the next purchase gets 8.
        /// </summary>
        private int _lastRoomId;
        /// <summary>
        /// Counts real rooms whose graphics have not reported loaded; fakes are never counted.
        /// </summary>
        private int _roomsLoading;

        public event Action<RoomBase> OnRoomConstructionComplete;
        public event Action OnRoomsLoadingComplete;

        public LocationGraph LocationGraph { get; private set; }

        public RoomsManager()
        {
            LocationGraph = new LocationGraph();
            LocationFeatures features = Main.Instance.Session.Features;
            features._onBeforeFeatureChange += OnBeforeFeatureChange;
            features._onFeatureChanged += OnFeatureChanged;
            features._onFeatureLoaded += OnFeatureLoaded;
        }

        public IEnumerator<RoomBase> GetEnumerator()
        {
            return _rooms.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Only the counter is reset; the next created room with a larger id raises it again.
        /// </summary>
        public void ResetRoomsId()
        {
            _lastRoomId = 0;
        }

        /// <summary>
        /// An entry whose article, grade and stack size match no proto is skipped. Entry
        /// coordinates are cells, scaled to world units. Components are created before dynamic
        /// state is loaded from the entry, and the room joins the list and graph last.
        /// </summary>
        public void AddRoomFromEntry(RoomEntry entry)
        {
            Settings.Room proto = DataHelper.GetRoom(entry.RoomId, entry.Grade, entry.StackSize);
            if (proto == null)
                return;

            Vector3 position = new Vector3(entry.X * DataHelper.COORD_SCALE_X, entry.Y * DataHelper.COORD_SCALE_Y, 0);
            RoomBase room = CreateRoomObject(proto, entry.Id, position, false);
            RoomFactory.CreateComponents(room.gameObject, proto);
            RoomFactory.LoadDynamicComponents(room, entry);
            AddRoom(room);
        }

        /// <summary>
        /// A real room made by the editor's unstack, with its type's components.
        /// </summary>
        public RoomBase CreateNewRoom(Settings.Room proto, Vector3 position, int id)
        {
            // An id above 0 is kept; 0 or less draws the next free id.
            RoomBase room = CreateRoomObject(proto, id > 0 ? id : ++_lastRoomId, position, false);
            RoomFactory.CreateComponents(room.gameObject, proto);
            AddRoom(room);
            return room;
        }

        /// <summary>
        /// Places a new room under construction and tells the server. The price is charged by the
        /// caller, not here. A position inside a room it can stack with builds beside that room.
        /// </summary>
        public RoomBase PurchaseNewRoom(Settings.Room proto, Vector3 position, RoomGoodEntity shopGood)
        {
            // The probe is moved 0.1 up and right from the corner so it lies inside the cell at
            // position; if any room is found there, the new room is moved beside it.
            RoomBase stackable = GetInPosition(position + new Vector3(0.1f, 0.1f, 0));
            if (stackable != null)
                position = GetFreePositionBeside(stackable, proto);

            RoomBase room = CreateRoomObject(proto, ++_lastRoomId, position, false);
            RoomFactory.CreateComponents(room.gameObject, proto);
            // The room is in the list and graph before construction listeners run, and ToProtobuf
            // is read after them, so the request carries the state those listeners left.
            room.GetComponent<RoomState>().CreationTime = GameTime.ServerTime;
            room.gameObject.AddComponent<BuildStateHolder>().Init(RoomEntry.Types.BuildType.CONSTRUCT);
            AddRoom(room);
            foreach (StateListeners.IConstructionListener listener in room.GetComponents<StateListeners.IConstructionListener>())
            {
                listener.OnConstructionStarted();
            }

            ServerConnector.Instance.Send(new ExtendedGameRequest<BuyRoomRequest>(BaseRequest.Types.Type.BUY_ROOM,
                BuyRoomRequest.Cmd, new BuyRoomRequest(room.ToProtobuf())));
            Game.Instance.Location.RecountRooms();
            return room;
        }

        /// <summary>
        /// Ends a construction or an upgrade: an upgrade raises the grade, a new room may stack
        /// with its neighbours. Listeners and the current state are told which room came out.
        /// </summary>
        public RoomBase CompleteConstruction(RoomBase room, RoomEntry.Types.BuildType buildType, bool instant)
        {
            // Tells the location state whether the room merged with its neighbours.
            bool stacked = false;
            if (buildType == RoomEntry.Types.BuildType.UPGRADE)
            {
                // The next grade keeps the stack size; when none exists the proto stays, and
                // listeners, server and state are still told.
                Settings.Room nextGrade = DataHelper.GetRoom(room.Room.Id, room.Room.Grade + 1, room.Room.StackSize);
                if (nextGrade != null)
                    ApplyProto(room, nextGrade);
            }
            else
            {
                // TryStack returns the root, which may be another room than the one passed, so the
                // listeners, the request and the return value after this use the root. Example: a
                // finished size-1 room left of the new size-1 room, with size 2 defined, becomes a
                // size-2 root and the new one is removed.
                PossibleStackInfo? stackInfo = GetPossibleStackInfo(room);
                if (stackInfo.HasValue)
                {
                    room = TryStack(stackInfo.Value);
                    stacked = true;
                }
            }

            foreach (StateListeners.IConstructionListener listener in room.GetComponents<StateListeners.IConstructionListener>())
            {
                listener.OnConstructionComplete();
            }

            // An instant completion sends no ROOM_CONSTRUCTED request; every local update still
            // runs.
            if (!instant)
            {
                ServerConnector.Instance.Send(new ExtendedGameRequest<RoomConstructedRequest>(
                    BaseRequest.Types.Type.ROOM_CONSTRUCTED, RoomConstructedRequest.Cmd, new RoomConstructedRequest(room.Id)));
            }

            // The view hears first and the location state last, after the recount and the event.
            Game.Instance.GetLocationView().OnRoomConstructionComplete(room);
            Game.Instance.Location.RecountRooms();
            if (OnRoomConstructionComplete != null)
                OnRoomConstructionComplete(room);
            Game.Instance.Location.GetState().OnConstructionComplete(room, buildType, stacked);
            return room;
        }

        /// <summary>
        /// Cancels a construction (the room goes) or an upgrade (the grade stays), refunding half
        /// of the price.
        /// </summary>
        public void CancelGrade(RoomBase room, Settings.Resources price)
        {
            // Without a build state nothing is sent, refunded or changed.
            BuildStateHolder buildState = room.GetBuildState();
            if (buildState == null)
                return;

            ServerConnector.Instance.Send(new ExtendedGameRequest<ProcessRoomRequest>(BaseRequest.Types.Type.CANCEL_BUILD_ROOM,
                ProcessRoomRequest.Cmd, new ProcessRoomRequest(room.Id)));

            if (price != null)
            {
                // Each price value is halved with integer division: a value of 15 refunds 7.
                foreach (var value in price.ValuesList)
                    Game.Instance.Location.OurResources.DeltaResources(value.Type, value.Value / 2);
            }

            // Listeners run before a construction's room is destroyed below, so they can still
            // reach it.
            foreach (StateListeners.IConstructionListener listener in room.GetComponents<StateListeners.IConstructionListener>())
            {
                listener.CancelGrade();
            }

            // A construction removes the room; an upgrade cancels the build state and keeps the
            // current grade.
            if (buildState.GetBuildType() == RoomEntry.Types.BuildType.CONSTRUCT)
            {
                RemoveRoom(room);
            }
            else
            {
                buildState.Cancel();
                room.DispatchRefresh();
            }

            Game.Instance.Location.RecountRooms();
            // Both cases return the location to the default main state.
            Game.Instance.Location.SetState(LocationState.MainStateDefault.Instance);
        }

        /// <summary>
        /// False when the room has no producer or its TryCollect declines.
        /// </summary>
        public bool TryCollectResources(RoomBase room, bool playEffect = true)
        {
            RoomResourceProducer producer = room.GetResourceProducer();
            return producer != null && producer.TryCollect(playEffect);
        }

        /// <summary>
        /// First match in the real rooms, or null; fakes are not searched.
        /// </summary>
        public RoomBase GetRoomById(int id)
        {
            return _rooms.Find(room => room.Id == id);
        }

        public RoomBase GetRoomByType(RoomType type)
        {
            return _rooms.Find(room => room.Room.Type == type);
        }

        public RoomBase GetThroneRoom()
        {
            return GetRoomByType(RoomType.THRONE);
        }

        /// <summary>
        /// 0 while there is no throne room (before the location has loaded).
        /// </summary>
        public int GetThroneRoomGrade()
        {
            RoomBase throne = GetThroneRoom();
            return throne != null ? throne.Room.Grade : 0;
        }

        public RoomBase Find(Predicate<RoomBase> match)
        {
            return _rooms.Find(match);
        }

        public List<RoomBase> FindAll(Predicate<RoomBase> match)
        {
            return _rooms.FindAll(match);
        }

        /// <summary>
        /// Rooms built of this article.
        /// </summary>
        public int GetRoomCount(int articleId)
        {
            // Counts rooms, not sizes: a stack of 3 counts as 1, unlike GetCommonRoomSize.
            return _rooms.Count(room => room.Room.Id == articleId);
        }

        /// <summary>
        /// Rooms of this article counted by their stack sizes: a stack of 3 counts as 3.
        /// </summary>
        public int GetCommonRoomSize(int articleId)
        {
            return _rooms.Where(room => room.Room.Id == articleId).Sum(room => room.Room.StackSize);
        }

        public RoomBase GetInPosition(Vector3 position)
        {
            return LocationGraph.GetRoom(position);
        }

        public RoomBase GetInScreenPosition(Vector2 screenPosition)
        {
            return GetInPosition(Game.Instance.ScreenToRoomCoordinate(screenPosition));
        }

        /// <summary>
        /// Free places inside the bounds where a room of this proto would touch a room of its
        /// floor, or, for an elevator, an elevator above or below. In the editor the room being
        /// placed is already out of the graph, so the same rule serves both.
        /// </summary>
        public List<Vector3> GetPositionsForNewRoom(Settings.Room proto, bool inEditor = false)
        {
            // Floors at y 0 and above start at topMinX, lower floors at bottomMinX. The inner
            // bound keeps the whole width inside maxX: width 4 and maxX 10 give a last x of 7,
            // covering cells 7 to 10. A place needs all width cells free and a room in the cell
            // just left or just right; an elevator may instead have an elevator above or below its
            // first cell. Results are in world units.
            var result = new List<Vector3>();
            LocationBounds bounds = DataHelper.GetLocationBounds();
            int width = proto.CellSize * proto.StackSize;
            for (int y = bounds.minY; y <= bounds.maxY; y++)
            {
                int minX = y >= 0 ? bounds.topMinX : bounds.bottomMinX;
                for (int x = minX; x + width - 1 <= bounds.maxX; x++)
                {
                    if (!IsFree(x, y, width))
                        continue;
                    bool touches = GetInCell(x - 1, y) != null || GetInCell(x + width, y) != null;
                    if (!touches && proto.Type == RoomType.ELEVATOR)
                    {
                        touches = IsElevator(GetInCell(x, y + 1)) || IsElevator(GetInCell(x, y - 1));
                    }
                    if (touches)
                        result.Add(new Vector3(x * DataHelper.COORD_SCALE_X, y * DataHelper.COORD_SCALE_Y, 0));
                }
            }
            return result;
        }

        /// <summary>
        /// Finished rooms that a new room of this proto would stack with.
        /// </summary>
        public List<RoomBase> GetRoomsStackAfterPurchase(Settings.Room proto, bool inEditor = false)
        {
            // In the editor the candidates are fakes still in the graph, so extracted ones are
            // left out; otherwise the real rooms.
            IEnumerable<RoomBase> rooms = inEditor ? _fakes.Where(room => LocationGraph.ContainsRoom(room)) : _rooms;
            return rooms.Where(room => CanStack(room, proto) && !room.IsUnderConstruction()).ToList();
        }

        /// <summary>
        /// Whether a room of this proto put at position would touch a room it stacks with.
        /// </summary>
        public bool CanStackRoomToBuyWithExistingRoom(Settings.Room proto, Vector3 position)
        {
            // Left is the cell just before the new room, right the cell just after its full width;
            // either side is enough.
            int x = LocationUtils.GetLogicalX(position.x);
            int y = LocationUtils.GetLogicalY(position.y);
            RoomBase left = GetInCell(x - 1, y);
            RoomBase right = GetInCell(x + proto.CellSize * proto.StackSize, y);
            return (left != null && CanStack(left, proto) && !left.IsUnderConstruction()) ||
                   (right != null && CanStack(right, proto) && !right.IsUnderConstruction());
        }

        public Settings.Room GetRoomWithSize(Settings.Room proto, int size)
        {
            return DataHelper.GetRoom(proto.Id, proto.Grade, size);
        }

        /// <summary>
        /// The run of touching rooms of the same article and grade around this one, on its floor,
        /// when their summed stack size is a room that exists. The leftmost room is the root.
        /// </summary>
        public PossibleStackInfo? GetPossibleStackInfo(RoomBase room)
        {
            // The run grows left, then right, from the room; left neighbours are inserted at the
            // front, so run[0] is the leftmost. It stops at a gap, another article or grade, or a
            // room under construction. Example: touching rooms of sizes 1, 2 and 1 sum to 4; only
            // if size 4 exists at that grade is the left one returned as root with the other two
            // in rooms. There is no partial stacking.
            if (room.IsUnderConstruction())
                return null;

            var run = new List<RoomBase> { room };
            RoomBase current = room;
            while ((current = GetNeighbour(current, -1)) != null && IsSameArticle(current, room))
                run.Insert(0, current);
            current = room;
            while ((current = GetNeighbour(current, 1)) != null && IsSameArticle(current, room))
                run.Add(current);
            if (run.Count < 2)
                return null;

            int size = run.Sum(item => item.Room.StackSize);
            if (!DataHelper.HasRoom(room.Room.Id, room.Room.Grade, size))
                return null;

            return new PossibleStackInfo
            {
                root = run[0],
                roomProto = DataHelper.GetRoom(room.Room.Id, room.Room.Grade, size),
                rooms = run.Skip(1).ToList()
            };
        }

        /// <summary>
        /// The root takes the stacked proto and keeps its id; the other rooms are removed.
        /// </summary>
        public RoomBase TryStack(PossibleStackInfo info)
        {
            // The other rooms leave the list and graph first, so the root's wider footprint can be
            // re-added. The root is taken out of the graph before ApplyProto and put back after,
            // so its cells match the new width. Unity destroys objects at the end of the frame, so
            // listeners and the state can still read info.rooms here.
            RoomBase root = info.root;
            foreach (RoomBase room in info.rooms)
            {
                RemoveRoom(room);
            }

            LocationGraph.RemoveRoom(root);
            ApplyProto(root, info.roomProto);
            LocationGraph.AddRoom(root);

            foreach (var listener in root.GetComponents<StateListeners.IRoomStackListener>())
            {
                listener.OnStack(info.rooms);
            }

            Game.Instance.Location.GetState().OnStacked(info.rooms, root);
            return root;
        }

        /// <summary>
        /// The graph check covers extracted rooms, which are already out of the graph.
        /// </summary>
        public void RemoveRoom(RoomBase room)
        {
            if (LocationGraph.ContainsRoom(room))
                LocationGraph.RemoveRoom(room);
            _rooms.Remove(room);
            UnityEngine.Object.Destroy(room.gameObject);
        }

        /// <summary>
        /// Removing first clears the old cells before re-adding at the new position; an extracted
        /// room is reactivated. The room's list membership is not changed.
        /// </summary>
        public void InsertRoom(RoomBase room, Vector3 position)
        {
            if (LocationGraph.ContainsRoom(room))
                LocationGraph.RemoveRoom(room);
            room.transform.position = position;
            room.gameObject.SetActive(true);
            LocationGraph.AddRoom(room);
        }

        /// <summary>
        /// The room stays in its list; only its graph cells, position and active state change.
        /// </summary>
        public void ExtractRoom(RoomBase room)
        {
            if (LocationGraph.ContainsRoom(room))
                LocationGraph.RemoveRoom(room);
            room.transform.position = ExtractedPosition;
            room.gameObject.SetActive(false);
        }

        public void MoveRoom(RoomBase room, Vector3 position)
        {
            InsertRoom(room, position);
        }

        /// <summary>
        /// An editor copy of a real room, placed at position; it keeps the real room's id unless
        /// another is given.
        /// </summary>
        public RoomBase CreateFakeRoom(RoomBase source, Vector3 position)
        {
            // Records on the fake's state whether the real room was under construction.
            RoomBase fake = CreateFakeRoom(source.Room, position, source.Id);
            fake.GetState().OriginalIsUnderConstruction = source.IsUnderConstruction();
            return fake;
        }

        public RoomBase CreateFakeRoom(RoomBase source, Vector3 position, int id)
        {
            RoomBase fake = CreateFakeRoom(source.Room, position, id);
            fake.GetState().OriginalIsUnderConstruction = source.IsUnderConstruction();
            return fake;
        }

        /// <summary>
        /// A fake gets only a RoomState, none of RoomFactory's components, and its graphics load is
        /// not counted toward OnRoomsLoadingComplete. It is placed in the graph at once.
        /// </summary>
        public RoomBase CreateFakeRoom(Settings.Room proto, Vector3 position, int id)
        {
            RoomBase fake = CreateRoomObject(proto, id, position, true);
            fake.gameObject.AddComponent<RoomState>().InitWithRoomProto(proto);
            _fakes.Add(fake);
            LocationGraph.AddRoom(fake);
            return fake;
        }

        public List<RoomBase> GetFakeRooms()
        {
            // The live list, not a copy: changing it changes the manager's fakes.
            return _fakes;
        }

        public RoomBase GetFakeRoomById(int id)
        {
            return _fakes.Find(room => room.Id == id);
        }

        public void RemoveFake(RoomBase fake)
        {
            if (LocationGraph.ContainsRoom(fake))
                LocationGraph.RemoveRoom(fake);
            _fakes.Remove(fake);
            UnityEngine.Object.Destroy(fake.gameObject);
        }

        public void ClearFakes()
        {
            // Iterates a copy because RemoveFake removes from _fakes, and changing a List while
            // enumerating it throws InvalidOperationException.
            foreach (RoomBase fake in _fakes.ToList())
            {
                RemoveFake(fake);
            }
        }

        /// <summary>
        /// Handlers are removed first so no feature event reaches rooms being torn down. The null
        /// check skips rooms Unity has already destroyed; the real rooms are not taken out of the
        /// graph.
        /// </summary>
        public void OnDestroy()
        {
            LocationFeatures features = Main.Instance.Session.Features;
            features._onBeforeFeatureChange -= OnBeforeFeatureChange;
            features._onFeatureChanged -= OnFeatureChanged;
            features._onFeatureLoaded -= OnFeatureLoaded;
            ClearFakes();
            foreach (RoomBase room in _rooms)
            {
                if (room != null)
                    UnityEngine.Object.Destroy(room.gameObject);
            }
            _rooms.Clear();
        }

        /// <summary>
        /// Room parts timed by location features hear of the features they listen to.
        /// </summary>
        private IEnumerable<ILocationFeaturesStateListener> GetFeatureListeners(LocationFeature.Types.FeatureType featureType)
        {
            // Destroyed rooms compare equal to null in Unity and are skipped. ToList fixes the set
            // before handlers run, so handlers changing rooms do not disturb the loop.
            return _rooms.Where(room => room != null)
                .SelectMany(room => room.GetComponents<ILocationFeaturesStateListener>())
                .Where(listener => listener.GetTypesToListen().Contains(featureType))
                .ToList();
        }

        private void OnBeforeFeatureChange(LocationFeature.Types.FeatureType featureType)
        {
            foreach (ILocationFeaturesStateListener listener in GetFeatureListeners(featureType))
            {
                listener.OnBeforeFeatureChange();
            }
        }

        private void OnFeatureChanged(LocationFeature.Types.FeatureType featureType)
        {
            foreach (ILocationFeaturesStateListener listener in GetFeatureListeners(featureType))
            {
                listener.OnFeatureChanged();
            }
        }

        private void OnFeatureLoaded(LocationFeature.Types.FeatureType featureType)
        {
            foreach (ILocationFeaturesStateListener listener in GetFeatureListeners(featureType))
            {
                listener.OnFeatureLoaded();
            }
        }

        /// <summary>
        /// Fakes are named with a "Fake_" prefix. For real rooms the loading count rises and
        /// OnRoomGraphicsLoaded is subscribed; it unsubscribes, lowers the count, and raises
        /// OnRoomsLoadingComplete each time the count returns to zero, including after a later
        /// purchase's graphics load.
        /// </summary>
        private RoomBase CreateRoomObject(Settings.Room proto, int id, Vector3 position, bool fake)
        {
            string graphicsName = GraphicUtils.GetRoomGraphicsName(proto);
            var roomObject = new GameObject((fake ? "Fake_" : "") + graphicsName + "_" + id);
            roomObject.transform.position = position;
            RoomBase room = roomObject.AddComponent<RoomBase>();
            room.Init(proto, id);
            if (id > _lastRoomId)
                _lastRoomId = id;

            RoomGraphicLoader loader = roomObject.AddComponent<RoomGraphicLoader>();
            loader.Init(graphicsName, room.GetWidthInCells());
            if (!fake)
            {
                _roomsLoading++;
                loader.loadedEvent += OnRoomGraphicsLoaded;
            }
            return room;
        }

        private void OnRoomGraphicsLoaded(RoomGraphicLoader loader)
        {
            loader.loadedEvent -= OnRoomGraphicsLoaded;
            _roomsLoading--;
            if (_roomsLoading == 0 && OnRoomsLoadingComplete != null)
                OnRoomsLoadingComplete();
        }

        private void AddRoom(RoomBase room)
        {
            _rooms.Add(room);
            LocationGraph.AddRoom(room);
        }

        /// <summary>
        /// Gives a room a new proto (grade or stack size) and lets its parts and graphics follow.
        /// </summary>
        private static void ApplyProto(RoomBase room, Settings.Room proto)
        {
            // The room keeps its id. Every IRoomStateHolder re-reads the proto
            // (RoomResourceProducer takes its Article from it), graphics reload with the new name
            // and width when a loader exists, and refresh is dispatched last.
            room.Init(proto, room.Id);
            foreach (IRoomStateHolder holder in room.GetComponents<IRoomStateHolder>())
            {
                holder.InitWithRoomProto(proto);
            }

            RoomGraphicLoader loader = room.GetComponent<RoomGraphicLoader>();
            if (loader != null)
                loader.ReloadRoom(GraphicUtils.GetRoomGraphicsName(proto), room.GetWidthInCells());
            room.DispatchRefresh();
        }

        /// <summary>
        /// The right side is tried first: a room at x 4, 2 cells wide, with a new width of 2 gives
        /// x 6 when cells 6 and 7 are free, otherwise x 2, directly to the left.
        /// </summary>
        private Vector3 GetFreePositionBeside(RoomBase room, Settings.Room proto)
        {
            int x = LocationUtils.GetLogicalX(room.transform.position.x);
            int y = LocationUtils.GetLogicalY(room.transform.position.y);
            int width = proto.CellSize * proto.StackSize;
            int newX = IsFree(x + room.GetWidthInCells(), y, width) ? x + room.GetWidthInCells() : x - width;
            return new Vector3(newX * DataHelper.COORD_SCALE_X, y * DataHelper.COORD_SCALE_Y, 0);
        }

        private bool CanStack(RoomBase room, Settings.Room proto)
        {
            // Same article and grade, and a defined room of the summed size: stacking 2 with 1
            // needs a size-3 room.
            return room.Room.Id == proto.Id && room.Room.Grade == proto.Grade &&
                   DataHelper.HasRoom(proto.Id, proto.Grade, room.Room.StackSize + proto.StackSize);
        }

        private static bool IsSameArticle(RoomBase room, RoomBase other)
        {
            // Also rejects a room under construction, which ends a stack run.
            return room.Room.Id == other.Room.Id && room.Room.Grade == other.Room.Grade && !room.IsUnderConstruction();
        }

        private RoomBase GetNeighbour(RoomBase room, int direction)
        {
            int x = LocationUtils.GetLogicalX(room.transform.position.x);
            int y = LocationUtils.GetLogicalY(room.transform.position.y);
            // Left is the cell before x, right the first cell after the room's width; a lookup
            // that lands on the room itself gives null.
            RoomBase neighbour = GetInCell(direction < 0 ? x - 1 : x + room.GetWidthInCells(), y);
            return neighbour != room ? neighbour : null;
        }

        private RoomBase GetInCell(int x, int y)
        {
            // The cell's corner in world units, shifted by the room offsets, is the point given to
            // the graph.
            return GetInPosition(new Vector3(x * DataHelper.COORD_SCALE_X + DataHelper.ROOM_WIDTH_OFFSET,
                y * DataHelper.COORD_SCALE_Y + DataHelper.ROOM_HEIGHT_OFFSET, 0));
        }

        private bool IsFree(int x, int y, int width)
        {
            // A width of 0 or less finds nothing occupied and returns true.
            for (int i = 0; i < width; i++)
            {
                if (GetInCell(x + i, y) != null)
                    return false;
            }
            return true;
        }

        private static bool IsElevator(RoomBase room)
        {
            return room != null && room.Room.Type == RoomType.ELEVATOR;
        }
    }
}
