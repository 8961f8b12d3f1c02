/*
 * Takes a unit off the location. A queued unit is only taken out of the queue. Any other unit
 * leaves work and walks a graph path to the spawn exit point. The unit is destroyed when that walk
 * completes.
 */
using Sh.Location;
using Sh.Waypoints;
using UnityEngine;

namespace Sh.Units
{
    internal class DeportationStrategy : UnitMovementStrategy
    {
        public DeportationStrategy() : base() { }

        private void OnMovementComplete(Unit unit) {
            Game.Instance.Location.Units.DestroyUnit(unit);
        }

        public override void Move(Unit unit) {
            if (unit.InQueue) {
                Game.Instance.Location.Units.GetOutFromQueueAfter(unit, 0);
            }
            else {
                unit.GetWorker().RemoveFromWork();
                var path = Game.Instance.Location.Rooms.LocationGraph.GetPath(unit.transform.position,
                    SpawnSystem.GetOutPoint());
                // The exit point itself is appended as the final point, after the graph path
                // toward it.
                path.Add(new Point(SpawnSystem.GetOutPoint()));
                this.SetMovementAI<UnitMovePathAI>(unit)
                    .Init(unit, path, OnMovementComplete, GetUnitsSpeed(null));
                // Selection, unit counts and main-screen stats are refreshed as soon as the walk
                // starts, not when the unit is destroyed.
                Game.Instance.Location.Units.RemoveSelectionUnit(unit);
                Game.Instance.Location.UnitsCounter.RecountUnits();
                Game.Instance.TryToUpdateStatsOnMainScreen();
            }
        }

        protected override void SetRoomMovement(Unit unit) {
            
        }

        public override void InitFromLoad(Unit unit) {
            
        }
    }
}
