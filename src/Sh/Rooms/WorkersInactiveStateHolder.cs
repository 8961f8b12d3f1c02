/*
 * Abstract base that re-evaluates the inactive state of a room's workers on load, on construction
 * start, completion or instant upgrade, and when a worker is added. Subclasses supply the per-unit
 * rule. Removing a worker triggers nothing.
 */
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Units;
using UnityEngine;
using Sh.Rooms.StateListeners;

namespace Sh.Rooms
{
    public abstract class WorkersInactiveStateHolder : MonoBehaviour, IRoomStateHolder, IConstructionListener, IWorkerListener
    {
        protected WorkersContainer _workers;

        /// <summary>
        /// The container must be on the same GameObject. A subclass that overrides Awake without
        /// calling this base version leaves _workers null.
        /// </summary>
        protected virtual void Awake()
        {
            _workers = gameObject.GetComponent<WorkersContainer>();
        }

        protected void UpdateWorkersInactiveState()
        {
            foreach (Unit unit in _workers)
            {
                UpdateWorkerInactiveState(unit);
            }
        }
        protected abstract void UpdateWorkerInactiveState(Unit unit);

        public void InitWithRoomProto(Room roomProto)
        {
            return;
        }
        public void Load(RoomEntry roomEntry)
        {
            UpdateWorkersInactiveState();
        }
        public void OnAddWorker(Unit unit)
        {
            // Only the newly added unit is re-evaluated, not the whole room.
            UpdateWorkerInactiveState(unit);
        }
        public void OnConstructionComplete()
        {
            UpdateWorkersInactiveState();
        }
        public void OnConstructionStarted()
        {
            UpdateWorkersInactiveState();
        }
        public void OnInstantUpgrade()
        {
            UpdateWorkersInactiveState();
        }

        public void CancelGrade(){}

        public void OnRemoveWorker(Unit unit)
        {
            return;
        }
        public void Save(RoomEntry builder)
        {
            return;
        }
    }
}
