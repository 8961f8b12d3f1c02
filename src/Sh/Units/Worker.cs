/*
 * Tracks which room's WorkersContainer a unit works in and keeps that container, its listeners,
 * the server and the unit's movement in step when it changes. AssignNewWork and RemoveFromWork
 * send move commands to the server, while SilentlyRemoveFromWork, SwitchWorkAfterStack and Load
 * change only local state. IAforeWorkerListener handlers run before the container is changed and
 * IWorkerListener handlers after it.
 */
using Sh.Rooms.StateListeners;
using static Sh.Settings.Room.Types;
using Logger = Sh.Utils.Log.Logger;
using Units;
using UnityEngine;
using Sh.ServerInteraction;

namespace Sh.Units
{
    public class Worker
    {
        private readonly Unit _baseUnit;

        public Worker(Unit baseUnit)
        {
            _baseUnit = baseUnit;
        }

        public Rooms.WorkersContainer CurrentWorkingRoom { get; private set; }

        public bool Working => CurrentWorkingRoom != null;

        public void RemoveFromWork()
        {
            // No-op for a unit without work, so no server command is sent.
            if (CurrentWorkingRoom == null)
                return;

            // The server is told first, then local state is cleared, and only then does the unit
            // move off as unemployed with its weapon hidden.
            ServerInteraction.MoveUnitsToBaseCommand.Send(GetUnitId());
            
            SilentlyRemoveFromWork();

            _baseUnit.GetMovement().Move(UnitMovementStrategy.Type.UNEMPLOYED);
            _baseUnit.ShowWeapon = false;
        }

        private void SilentlyRemoveFromWork()
        {
            if (CurrentWorkingRoom == null)
                return;

            // Leaving a training room removes the unit's TrainingCompleteComponent.
            if (CurrentWorkingRoom.Room.Type == Type.TRAINING)
                Object.Destroy(_baseUnit.GetComponent<TrainingCompleteComponent>());
            
            _baseUnit.SetInactive(false);
            
            foreach (var afore in CurrentWorkingRoom.GetComponents<IAforeWorkerListener>())
            {
                afore.OnRemoveWorkerAfore(_baseUnit);
            }
            
            CurrentWorkingRoom.Remove(_baseUnit);

            foreach (var room in CurrentWorkingRoom.GetComponents<IWorkerListener>())
            {
                room.OnRemoveWorker(_baseUnit);
            }
            
            // Rooms with heal settings reset the unit's heal time both when it leaves and when it
            // joins.
            if (CurrentWorkingRoom.Room.HasHealSettings)
                _baseUnit.GetHealComponent().ResetHealTime();

            // Cleared last because every step above still reads CurrentWorkingRoom.
            CurrentWorkingRoom = null;
        }

        public void AssignNewWork(Rooms.WorkersContainer room)
        {
            // The new room's afore listeners run while the unit is still assigned to its old room.
            foreach (var afore in room.GetComponents<IAforeWorkerListener>())
            {
                afore.OnAddWorkerAfore(_baseUnit);
            }
            
            // The old room is left without a server command, so moving from room A to room B sends
            // only one MoveUnitsToRoomCommand.
            SilentlyRemoveFromWork();
            SetWorkingRoom(room);
            
            ServerInteraction.MoveUnitsToRoomCommand.Send(GetUnitId(), room.GetRoom().Id, GameTime.ServerTime);

            foreach (var listener in room.GetComponents<IWorkerListener>())
            {
                listener.OnAddWorker(_baseUnit);
            }
            
            if (room.Room.HasHealSettings)
                _baseUnit.GetHealComponent().ResetHealTime();

            _baseUnit.GetMovement().Move();
        }

        public void SwitchWorkAfterStack(Rooms.WorkersContainer newRoom)
        {
            // The old room is dropped without SilentlyRemoveFromWork, so no listeners run, no
            // server command is sent and only the new container's Add is called.
            CurrentWorkingRoom = null;
            SetWorkingRoom(newRoom);
            _baseUnit.GetMovement().Move(true);
        }

        private void SetWorkingRoom(Rooms.WorkersContainer room)
        {
            CurrentWorkingRoom = room;
            CurrentWorkingRoom.Add(_baseUnit);
        }

        public void Load(UnitEntry entry)
        {
            // A room id of zero or less is treated as no working room.
            if (entry.WorkingRoomId <= 0) 
                return;

            var room = Game.Instance.Location.Rooms.GetRoomById(entry.WorkingRoomId);
            // A missing room or one without a workers container only logs a warning, and the unit
            // stays without work.
            if (room != null && room.GetWorkers() != null)
                SetWorkingRoom(room.GetWorkers());
            else
                Logger.Warning("can't find room with id " + entry.WorkingRoomId);
        }

        internal void OnPregnancyEnded()
        {
            if (CurrentWorkingRoom == null)
                return;

            var livingRoom = CurrentWorkingRoom.GetComponent<Rooms.RoomBase>().GetLivingRoom();
            if (livingRoom != null)
                livingRoom.PregnancyEnded(_baseUnit);
        }

        public bool StandsInWorkingRoom()
        {
            if (CurrentWorkingRoom == null)
                return false;

            var room = Game.Instance.Location.Rooms.GetInPosition(_baseUnit.transform.position);
            // True only when the room at the unit's current position is its working room, so an
            // assigned unit standing elsewhere gives false.
            return room == CurrentWorkingRoom.GetRoom();
        }

        public int GetUnitId()
        {
            return _baseUnit.Id;
        }

        public bool CurrentWorkingRoomTypeIs(Type roomType)
        {
            return CurrentWorkingRoom != null && CurrentWorkingRoom.Room.Type == roomType;
        }

        public Rooms.RoomBase GetCurrentWorkingRoomBase()
        {
            return CurrentWorkingRoom == null ? null : CurrentWorkingRoom.GetRoom();
        }
    }
}
