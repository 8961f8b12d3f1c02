using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sh.Rooms;
using Sh.ServerInteraction;
using UnityEngine;
using RoomType = Sh.Settings.Room.Types.Type;

namespace Sh.Units
{
    /// <summary>
    /// The units of a location. Newcomers not yet accepted wait in the queue outside the gate
    /// until they are dropped into the castle or their queue time runs out.
    /// </summary>
    public class UnitsManager : IEnumerable<Unit>
    {
        private const float MinUnitZ = 0.5f;
        private const float MaxUnitZ = 1.5f;

        private readonly List<Unit> _units = new List<Unit>();
        private readonly List<Unit> _selectable = new List<Unit>();
        private readonly List<Unit> _queue = new List<Unit>();
        private int _lastUnitId;

        public UnitsManager()
        {
            SelectionHelper = new UnitsSelection(_selectable);
        }

        public UnitsSelection SelectionHelper { get; private set; }

        public bool Empty
        {
            get { return _units.Count == 0; }
        }

        public IEnumerator<Unit> GetEnumerator()
        {
            return _units.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void InitQueue()
        {
            _queue.Clear();
        }

        /// <summary>
        /// A unit built from its entry, with its state holders, not yet part of any location.
        /// healable false leaves out the healing over time.
        /// </summary>
        public static Unit CreateUnitFromEntry(UnitEntry entry, bool healable = true)
        {
            var unitObject = new GameObject("Unit_" + entry.Id);
            Unit unit = unitObject.AddComponent<Unit>();
            if (healable)
                unitObject.AddComponent<HealUnitComponent>();
            if (ChildhoodComponent.CanBeAppliedToEntry(entry))
                unitObject.AddComponent<ChildhoodComponent>();
            if (entry.HasPregnancy)
                unitObject.AddComponent<PregnancyComponent>();

            unit.LoadMainData(entry);
            unit.GetStats().LoadBaseValues(entry.BaseStatsList);
            unit.GetStats().LoadCurrentValues(entry.CurrentStatsList);
            unit.Load(entry);
            return unit;
        }

        /// <summary>
        /// A look-alike of the unit for dragging and portraits. onlyVisual keeps it from ticking
        /// with game time.
        /// </summary>
        public static Unit CloneDummy(Unit unit, bool onlyVisual = false)
        {
            UnitEntry entry = ServerInteraction.OfflineMode.OfflineUnitGenerator.UnitToProto(unit);
            Unit clone = CreateUnitFromEntry(entry, !onlyVisual);
            clone.gameObject.name = unit.gameObject.name + " (dummy)";
            clone.transform.position = unit.transform.position;
            clone.transform.localScale = unit.transform.localScale;
            if (onlyVisual)
            {
                foreach (TimeDependedBehaviour behaviour in clone.GetComponents<TimeDependedBehaviour>())
                {
                    Object.Destroy(behaviour);
                }
            }
            return clone;
        }

        public Unit AddUnitFromEntry(UnitEntry entry, bool healable = true)
        {
            Unit unit = CreateUnitFromEntry(entry, healable);
            if (entry.Id > _lastUnitId)
                _lastUnitId = entry.Id;
            _units.Add(unit);
            _selectable.Add(unit);

            if (unit.InQueue)
            {
                _queue.Add(unit);
                unit.transform.position = SpawnSystem.GetQueuePoint(_queue.Count - 1);
            }
            else if (!unit.GetWorker().Working)
            {
                RandomizeUnitPosition(unit);
            }
            else
            {
                PlaceInRoom(unit, unit.GetWorker().GetCurrentWorkingRoomBase());
            }
            return unit;
        }

        public Unit GetUnitById(int id)
        {
            return _units.Find(unit => unit.Id == id);
        }

        public int IncrementUnitId()
        {
            return ++_lastUnitId;
        }

        /// <summary>
        /// An accepted newcomer leaves the queue; the ones behind step forward.
        /// </summary>
        public void TakeFromQueue(Unit unit)
        {
            if (!_queue.Remove(unit))
                return;
            unit.InQueue = false;
            RefreshQueuePositions();
            Game.Instance.Location.UnitsCounter.RecountUnits();
        }

        /// <summary>
        /// A queued unit that leaves without being accepted, after delay seconds.
        /// </summary>
        public void GetOutFromQueueAfter(Unit unit, float delay)
        {
            _queue.Remove(unit);
            RemoveSelectionUnit(unit);
            RefreshQueuePositions();
            Main.Instance.StartCoroutine(DestroyAfter(unit, delay));
        }

        public void RemoveSelectionUnit(Unit unit)
        {
            SelectionHelper.Remove(unit);
        }

        public void DestroyUnit(Unit unit)
        {
            _queue.Remove(unit);
            _units.Remove(unit);
            RemoveSelectionUnit(unit);
            if (unit != null)
                Object.Destroy(unit.gameObject);
        }

        /// <summary>
        /// In the editor the castle is a set of fakes, so the units are hidden meanwhile.
        /// </summary>
        public void SetEditorState(bool editorEnabled)
        {
            foreach (Unit unit in _units)
            {
                unit.gameObject.SetActive(!editorEnabled);
            }

            if (!editorEnabled)
            {
                foreach (Unit unit in _units.Where(unit => !unit.InQueue))
                {
                    unit.GetMovement().Move(true);
                }
            }
        }

        public static float GetRandomUnitZ()
        {
            return Random.Range(MinUnitZ, MaxUnitZ);
        }

        /// <summary>
        /// Puts the unit on the floor of a random room of the castle other than an elevator.
        /// </summary>
        public static void RandomizeUnitPosition(Unit unit)
        {
            List<RoomBase> rooms = Game.Instance.Location.Rooms.FindAll(room => room.Room.Type != RoomType.ELEVATOR);
            if (rooms.Count == 0)
                return;
            PlaceInRoom(unit, rooms[Random.Range(0, rooms.Count)]);
        }

        private static void PlaceInRoom(Unit unit, RoomBase room)
        {
            Vector3 position = room.transform.position;
            float x = Random.Range(position.x + 1f, position.x + room.GetWidthInMeters() - 1f);
            unit.transform.position = new Vector3(x, position.y + 0.2f, GetRandomUnitZ());
        }

        private void RefreshQueuePositions()
        {
            for (int i = 0; i < _queue.Count; i++)
            {
                _queue[i].transform.position = SpawnSystem.GetQueuePoint(i);
            }
        }

        private IEnumerator DestroyAfter(Unit unit, float delay)
        {
            if (delay > 0)
                yield return new WaitForSeconds(delay);
            DestroyUnit(unit);
        }
    }
}
