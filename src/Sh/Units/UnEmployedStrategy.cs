/*
 * Keeps unemployed units wandering between rooms in an endless callback loop. A unit outside every
 * room first walks to a fixed point. Roaming then picks a random non-elevator room other than the
 * current one and follows the location graph there with UnitUnemployedAI. On arrival the unit
 * walks to a spot inside a neighbouring room, and that step calls StartRoam again.
 */
using System;
using System.Linq;
using Sh.Animations;
using Sh.Rooms;
using Sh.Settings;
using Sh.Units.Movement.AI;
using Sh.Utils.Log;
using Sh.Waypoints;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.Units {
    internal class UnEmployedStrategy : UnitMovementStrategy {
        public UnEmployedStrategy() : base() {
        }

        public override void Move(Unit unit) {
            if (NotInCastle(unit)) {
                MoveToCastle(unit);
                return;
            }
            StartRoam(unit);
        }

        protected override void SetRoomMovement(Unit unit) {
            
        }

        private void MoveToCastle(Unit unit) {
            this.SetMovementAI<UnitGoToPointAi>(unit)
                .Init(unit, new Vector3(0.2f, 0.2f, 1f), OnUnitInCastle, AnimationDirection.RIGHT, 1f);
        }

        private void OnUnitInCastle(Unit unit) {
            StartRoam(unit);
        }

        private static bool NotInCastle(Unit unit) {
            // A unit counts as outside when no room covers its position.
            return Game.Instance.Location.Rooms.GetInPosition(unit.transform.position) == null;
        }

        private void StartRoam(Unit unit) {
          
            // z is forced to 1 before the room lookup, matching the depth of all roam targets.
            unit.transform.position = new Vector3(unit.transform.position.x, unit.transform.position.y, 1f);
            var currentRoom = Game.Instance.Location.Rooms.GetInPosition(unit.transform.position);
            // Candidates exclude elevators and the current room; if none are left, the unit roams
            // to its current room instead.
            var allRooms =
                Game.Instance.Location.Rooms.FindAll(
                    room => room.Room.Type != Settings.Room.Types.Type.ELEVATOR && currentRoom != room);
            // Integer Random.Range excludes its upper bound, so a Count of 3 gives index 0, 1 or
            // 2.
            var destinationRoom = allRooms.Count == 0 ? null : allRooms[UnityEngine.Random.Range(0, allRooms.Count)];
            if (destinationRoom == null) {
                destinationRoom = currentRoom;
            }
            var path = Game.Instance.Location.Rooms.LocationGraph
                .GetPath(unit.transform.position, destinationRoom.transform.position + new Vector3(0.2f, 0.2f));
            
            // CalculateEndPoint runs when the path is done and leads back into StartRoam, so
            // roaming never stops on its own.
            this.SetMovementAI<UnitUnemployedAI>(unit).Init(unit, path, CalculateEndPoint, 1f);
        }

        private void CalculateEndPoint(Unit unit) {
            var direction = unit.SkeletonAnimation.GetDirection();
            var directionVector = new Vector3(direction == AnimationDirection.RIGHT ? 1 : -1, 0);
            // Looks one unit ahead in the facing direction first, then one unit behind.
            var nearRoom =
                Game.Instance.Location.Rooms.GetInPosition(unit.transform.position + directionVector) ??
                Game.Instance.Location.Rooms.GetInPosition(unit.transform.position - directionVector);
            Vector3 position;
            if (nearRoom != null) {
                // Facing left targets the room origin plus 1; facing right targets width minus 1,
                // so a 6-metre room gives origin plus 5.
                if (direction == AnimationDirection.LEFT) {
                    position = nearRoom.transform.position + new Vector3(1f, 0.2f);
                } else {
                    position = nearRoom.transform.position + new Vector3(nearRoom.GetWidthInMeters() - 1f, 0.2f);
                }
                position.z = 1f;
            } else {
                Logger.Warning("Cannot find room near unit");
                // With no room nearby the unit stays put, and the go-to-point step still calls
                // StartRoam.
                position = unit.transform.position;
            }
            this.SetMovementAI<UnitGoToPointAi>(unit)
                .Init(unit, position, StartRoam, direction, 1f);
        }

        public override void InitFromLoad(Unit unit) {
            // A loaded unit gets a random position before roaming resumes.
            UnitsManager.RandomizeUnitPosition(unit);
            StartRoam(unit);
        }

    }
}
