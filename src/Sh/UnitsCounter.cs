using System.Linq;
using Sh.Units;

namespace Sh
{
    /// <summary>
    /// How many units live in the castle and how many it has places for: each finished room holds
    /// its workers' places. Newcomers in the queue do not count until they are taken in.
    /// </summary>
    public class UnitsCounter
    {
        public int CurrentUnitsCount { get; private set; }
        public int MaxUnitsCount { get; private set; }

        public bool HasEnoughPlaceForNewUnit()
        {
            return CurrentUnitsCount < MaxUnitsCount;
        }

        public void RecountUnits()
        {
            CurrentUnitsCount = Game.Instance.Location.Units.Count(unit => !unit.InQueue &&
                unit.GetMovement().GetMovementType() != UnitMovementStrategy.Type.DEPORTATION);
        }

        public void RecountMaxUnitsCount()
        {
            MaxUnitsCount = Game.Instance.Location.Rooms.Where(room => !room.IsUnderConstruction()).Sum(room => room.Room.MaxWorkers);
            RecountUnits();
        }
    }
}
