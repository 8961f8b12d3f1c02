/*
 * Base for unit movement behaviors. MoveToRoom sends a unit to its current working room. If the
 * unit already stands in that room, it goes straight to the subclass's SetRoomMovement. Otherwise
 * it installs a path-following AI whose completion callback does the same. SetMovementAI removes
 * any previous UnitMovementAI before adding the new one.
 */
using System;
using Sh.Rooms;
using Sh.ServerInteraction;
using static Sh.Settings.Room;
using Sh.Utils.Log;
using Sh.Waypoints;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.Units
{
    public abstract class UnitMovementStrategy
    {
        public enum Type
        {
            NOT_ACCEPTED,
            UNEMPLOYED,
            WORK,
            CONSTRUCT,
            INACTIVE,
            DEPORTATION,
            PANIC
        }

        public abstract void Move(Unit unit);


        public abstract void InitFromLoad(Unit unit);


        protected abstract void SetRoomMovement(Unit unit);

        /// <summary>
        /// OnRemove lets the old AI clean up first. DestroyImmediate then removes it at once, so
        /// the following AddComponent and later GetComponent calls see only the new AI.
        /// </summary>
        private static void RemoveMovementAI(Unit unit)
        {
            var ai = unit.GetComponent<UnitMovementAI>();
            if (ai != null)
            {
                ai.OnRemove();
                UnityEngine.Object.DestroyImmediate(ai);
            }
        }

        public T SetMovementAI<T>(Unit unit) where T : UnitMovementAI
        {
            RemoveMovementAI(unit);
            return unit.gameObject.AddComponent<T>();
        }


        protected void MoveToRoom(Unit unit)
        {
            Vector3 startPosition = GetStartPosition(unit);
            RoomBase targetRoom = unit.GetWorker().CurrentWorkingRoom.GetRoom();
            RoomBase currentUnitsRoom = Game.Instance.Location.Rooms.GetInPosition(startPosition);
            if (currentUnitsRoom != null && currentUnitsRoom == targetRoom)
            {
                OnMovementComplete(unit);
                return;
            }

            CreatePathToRoom(unit, targetRoom, startPosition);
        }

        private void CreatePathToRoom(Unit unit, RoomBase room, Vector3 startPosition)
        {
            // The target is the room's horizontal middle, 0.2 above its origin: a 6 m wide room at
            // (10, 4) gives (13, 4.2).
            Vector3 endPosition = room.transform.position +
                                  new Vector3(room.GetWidthInMeters() / 2f, 0.2f);
            Path path = Game.Instance.Location.Rooms.LocationGraph.GetPath(startPosition, endPosition);

            UnitMovePathAI ai = SetMovementAI<UnitMovePathAI>(unit);
            ai.Init(unit, path, OnMovementComplete, GetUnitsSpeed(room));
        }


        private void OnMovementComplete(Unit unit)
        {
            SetRoomMovement(unit);
        }

        private static Vector3 GetStartPosition(Unit unit)
        {
            return unit.transform.position;
        }

        public void Clear(Unit unit)
        {
            RemoveMovementAI(unit);
        }

        /// <summary>
        /// Rooms with a RoomEventController always get run speed. Elsewhere, happiness of 40 or
        /// less means walking and 41 or more means running.
        /// </summary>
        protected virtual float GetUnitsSpeed(RoomBase room)
        {
            if (room != null && room.gameObject.GetComponent<RoomEventController>() != null)
            {
                return GameSettings.UnitRunSpeedOnLocation;
            }
            return Game.Instance.Location.Happiness.GetCurrent() <= 40 ? GameSettings.UnitWalkSpeedOnLocation : GameSettings.UnitRunSpeedOnLocation;
        }
    }
}
