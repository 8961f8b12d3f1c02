/*
 * Picks a movement strategy for one unit from the unit's state and runs it, keeping the chosen
 * type and strategy instance between calls. Each switch clears the old strategy before it creates
 * the new one, so one strategy at a time acts on the unit. Move() makes the unit walk, while
 * Move(true) and AfterLoadRoomStates place it directly through InitFromLoad.
 */
namespace Sh.Units
{
    /// <summary>
    /// Chooses how a unit moves from what it is doing (queued, unemployed, working, building,
    /// idle in a stopped room) and runs that strategy.
    /// </summary>
    public class UnitMovement
    {
        private readonly Unit _unit;
        /// <summary>
        /// Holds the last chosen type, which GetTypeByState reads back, so once DEPORTATION is set
        /// every later state-driven move keeps it.
        /// </summary>
        private UnitMovementStrategy.Type _type;

        public UnitMovement(Unit unit)
        {
            _unit = unit;
        }

        public UnitMovementStrategy CurrentStrategy { get; private set; }

        public UnitMovementStrategy.Type GetMovementType()
        {
            return _type;
        }

        /// <summary>
        /// The unit walks to where its state puts it.
        /// </summary>
        public void Move()
        {
            Move(GetTypeByState());
        }

        /// <summary>
        /// fromLoad places the unit straight into its strategy's place, without walking.
        /// </summary>
        public void Move(bool fromLoad)
        {
            if (!fromLoad)
            {
                Move();
                return;
            }

            // SetStrategy has already cleared the previous strategy by the time the new one places
            // the unit.
            SetStrategy(GetTypeByState());
            CurrentStrategy.InitFromLoad(_unit);
        }

        public void Move(UnitMovementStrategy.Type type)
        {
            SetStrategy(type);
            CurrentStrategy.Move(_unit);
        }

        /// <summary>
        /// Once every room has loaded its state the units take their places.
        /// </summary>
        public void AfterLoadRoomStates()
        {
            Move(true);
        }

        public void StopMoving()
        {
            // Only clears the strategy; CurrentStrategy and _type stay as they are.
            if (CurrentStrategy != null)
                CurrentStrategy.Clear(_unit);
        }

        private void SetStrategy(UnitMovementStrategy.Type type)
        {
            // Null only before the first move.
            if (CurrentStrategy != null)
                CurrentStrategy.Clear(_unit);
            _type = type;
            CurrentStrategy = CreateStrategy(type);
        }

        private UnitMovementStrategy.Type GetTypeByState()
        {
            // Checks run in priority order. For example, a working unit whose room is under
            // construction gets CONSTRUCT even if it is inactive, because construction is tested
            // first.
            if (_type == UnitMovementStrategy.Type.DEPORTATION)
                return UnitMovementStrategy.Type.DEPORTATION;
            if (_unit.InQueue)
                return UnitMovementStrategy.Type.NOT_ACCEPTED;

            Worker worker = _unit.GetWorker();
            if (!worker.Working)
                return UnitMovementStrategy.Type.UNEMPLOYED;
            // Reached only for a working unit, so the working room is read only then.
            if (worker.GetCurrentWorkingRoomBase().IsUnderConstruction())
                return UnitMovementStrategy.Type.CONSTRUCT;
            if (_unit.IsInactive())
                return UnitMovementStrategy.Type.INACTIVE;
            return UnitMovementStrategy.Type.WORK;
        }

        private static UnitMovementStrategy CreateStrategy(UnitMovementStrategy.Type type)
        {
            switch (type)
            {
                case UnitMovementStrategy.Type.NOT_ACCEPTED:
                    return new NotAcceptedStrategy();
                case UnitMovementStrategy.Type.WORK:
                    return new WorkStrategy();
                case UnitMovementStrategy.Type.CONSTRUCT:
                    return new ConstructStrategy();
                case UnitMovementStrategy.Type.INACTIVE:
                    return new InactiveStrategy();
                case UnitMovementStrategy.Type.DEPORTATION:
                    return new DeportationStrategy();
                // GetTypeByState never returns PANIC; only Move(type) can choose it.
                case UnitMovementStrategy.Type.PANIC:
                    return new PanicStrategy();
                // UNEMPLOYED and any value not listed above fall through to here.
                default:
                    return new UnEmployedStrategy();
            }
        }
    }
}
