/*
 * Component that holds the units assigned to a room and gives each one a walking path. It is
 * enumerable over those units, so the least-appropriate-worker selectors and the inactive-state
 * holders iterate it directly. Paths come from PathsContainer for the room prototype and are
 * handed out lazily, one unused path per unit, then cached in _workerToPath. The cache is cleared
 * when the prototype changes, on construction start, and when workers are resent, so paths get
 * reassigned. Stacking and unstacking move units between containers through SwitchWorkAfterStack.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sh.LocationState;
using Sh.Rooms.StateListeners;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Units;
using Sh.Waypoints;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;
namespace Sh.Rooms
{
    /// <summary>
    /// Work load component
    /// </summary>
    public class WorkersContainer : MonoBehaviour, IRoomStateHolder, IRoomStackListener, StateListeners.IConstructionListener, IEnumerable<Unit>
    {
        /// <summary>
        /// Set only by InitWithRoomProto. Full reads MaxWorkers from it, so it must be initialised
        /// first.
        /// </summary>
        public Room Room { get; private set; }
        private RoomBase _roomBase;

        private readonly List<Unit> _workers;
        /// <summary>
        /// Created on the first GetPath call and null until then, so every other user checks for
        /// null.
        /// </summary>
        private Dictionary<Unit, Path> _workerToPath;


        public WorkersContainer()
        {
            _workers = new List<Unit>();
        }

        public bool Full()
        {
            // Uses >= so a container holding more than MaxWorkers still counts as full.
            return _workers.Count >= Room.MaxWorkers;
        }

        public bool Empty()
        {
            return _workers.Count == 0;
        }

        public int Count()
        {
            return _workers.Count;
        }

        public Unit GetLeastAppropriateWorker(Unit newUnit, RoomBase toWorkingRoom)
        {
            return LeastAppropriateWorkerGiverHelper.Get(this, newUnit, toWorkingRoom);
        }

        /// <summary>
        /// A unit keeps its cached path. Otherwise it gets the first path in the room's list not
        /// already held by another unit. Example: with three paths and two taken, the next unit
        /// gets the third and a fourth unit gets null with an error. The room's paths are looked up
        /// before the cache, so a missing path list returns null even for a unit that has a cached
        /// path.
        /// </summary>
        public Path GetPath(Unit unit)
        {
            if (_workerToPath == null)
            {
                _workerToPath = new Dictionary<Unit, Path>();
            }

            Paths paths = Main.Instance.PathsContainer.GetForRoom(Room);
            if (paths == null)
            {
                Logger.Error("Cannot find paths for room " + GraphicUtils.GetRoomGraphicsName(Room));
                return null;
            }
            if (_workerToPath.ContainsKey(unit))
            {
                return _workerToPath[unit];
            }
            foreach (Path path in paths.paths)
            {
                if (_workerToPath.ContainsValue(path))
                {
                    continue;
                }

                _workerToPath[unit] = path;
                return path;
            }

            Logger.Error("Cannot find paths for room " + GraphicUtils.GetRoomGraphicsName(Room));
            return null;
        }

        public bool Contains(int unitId)
        {
            foreach (Unit unit in _workers)
            {
                if (unit.Id == unitId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only units whose current position lies inside the room's bounds are candidates.
        /// Random.Range with int arguments excludes the upper bound, so the index is always valid.
        /// With no candidates, the result is null.
        /// </summary>
        public Unit GetRandomWithinRoom()
        {
            List<Unit> unitsWithinroom = new List<Unit>();
            RoomBase roomBase = GetRoom();
            foreach (Unit unit in _workers)
            {
                if (roomBase.ContainsPoint(unit.transform.position))
                {
                    unitsWithinroom.Add(unit);
                }
            }

            if (unitsWithinroom.Count == 0)
            {
                return null;
            }

            return unitsWithinroom[Random.Range(0, unitsWithinroom.Count)];
        }

        public bool Contains(Unit unit)
        {
            return _workers.Contains(unit);
        }

        public void Add(Unit worker)
        {
            // No duplicate or capacity check here; callers are expected to check Full.
            _workers.Add(worker);
        }

        public void Remove(Unit worker)
        {
            // Releasing the cached path lets GetPath give it to the next unit.
            if (_workerToPath != null)
            {
                _workerToPath.Remove(worker);
            }

            _workers.Remove(worker);
        }

        public void Load(RoomEntry roomEntry)
        {
        }

        public void Save(RoomEntry builder)
        {
        }

        public void InitWithRoomProto(Room roomProto)
        {
            Room = roomProto;
            // A cached path belongs to the previous prototype's path list, so the cache is
            // cleared.
            if (_workerToPath != null)
            {
                _workerToPath.Clear();
            }

            _roomBase = GetComponent<RoomBase>();
        }

        /// <summary>
        /// Every worker of each stacked room is switched onto this container. Workers are resent to
        /// their workplaces unless the location editor is active, and every worker in the merged
        /// room is scaled to 0.6.
        /// </summary>
        public void OnStack(List<RoomBase> stackedRooms)
        {
            foreach (RoomBase stackedRoom in stackedRooms)
            {
                foreach (Unit unit in stackedRoom.GetWorkers()._workers)
                {
                    unit.GetWorker().SwitchWorkAfterStack(this);
                }
            }

            if (!Game.Instance.Location.Editor.IsActive)
            {
                ResendWorkersToWorkplaces();
            }

            foreach (Unit unit in _workers)
            {
                unit.SkeletonAnimation.SetScale(0.6f, 0.6f);
            }
        }

        /// <summary>
        /// Living rooms are skipped. The other room's workers are copied, because Remove changes
        /// its list during the loop. The copy is sorted by ascending id and units move here until
        /// this container is full; the rest stay where they were.
        /// </summary>
        public void OnUnstack(RoomBase unstackedRoom, bool isSource)
        {
            if (unstackedRoom.Room.Type == Room.Types.Type.LIVING_ROOM)
            {
                return;
            }

            List<Unit> unstackedRoomUnits = unstackedRoom.GetWorkers()._workers.ToList();
            unstackedRoomUnits.Sort((unit1, unit2) => unit1.Id - unit2.Id);

            foreach (Unit unit in unstackedRoomUnits)
            {
                if (Full())
                {
                    break;
                }

                unstackedRoom.GetWorkers().Remove(unit);
                unit.GetWorker().SwitchWorkAfterStack(this);
            }
        }

        public void ResendWorkersToWorkplaces()
        {
            if (_workerToPath != null)
            {
                _workerToPath.Clear();
            }
            RoomState state = GetComponent<RoomState>();
            SetUnitActionByActivityState(state.IsActive);
        }

        /// <summary>
        /// Clears the path cache and calls Move on every worker so each one requests a path again.
        /// The active flag passed in does not change this.
        /// </summary>
        private void SetUnitActionByActivityState(bool active)
        {
            TryClearPaths();
            foreach (Unit worker in _workers)
            {
                worker.GetMovement().Move();
            }
        }

        public void TryClearPaths()
        {
            if (_workerToPath == null)
            {
                return;
            }
            _workerToPath.Clear();
        }

        #region Construction listener

        public void OnConstructionStarted()
        {
            // Cached paths are dropped first so that Move below assigns fresh paths.
            TryClearPaths();
            foreach (Unit worker in _workers)
            {
                worker.GetMovement().Move();
            }
        }

        public void OnConstructionComplete()
        {
            SetUnitActionByActivityState(true);
        }

        public void OnInstantUpgrade() {}

        #endregion

        public void CancelGrade(){}
        #region IEnumerable

        public IEnumerator<Unit> GetEnumerator()
        {
            return _workers.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _workers.GetEnumerator();
        }

        #endregion

        public static void DestroyActionAssertEmpty(WorkersContainer workers)
        {
        }

        public static void DestroyActionClear(WorkersContainer workers)
        {
            // Empties the worker list but leaves any cached paths in place.
            workers._workers.Clear();
        }

        public RoomBase GetRoom()
        {
            return _roomBase;
        }

        public void RemoveUnitPath(Unit unit)
        {
            if (_workerToPath == null)
            {
                return;
            }

            _workerToPath.Remove(unit);
        }
    }
}
