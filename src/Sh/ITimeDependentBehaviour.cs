namespace Sh
{
    public enum TimeDependentType
    {
        SessionBehaviour = 0,
        LocationBehaviour = 1
    }

    /// <summary>
    /// An object that follows the game's clock: its UpdateGameTime runs on every time step.
    /// </summary>
    public interface ITimeDependentBehaviour
    {
        TimeDependentType GetTimeDependentType();

        /// <summary>
        /// Behaviours of one type are updated in the order of their ids.
        /// </summary>
        int GetTimeDependentId();

        void UpdateGameTime();
    }

    public interface ITimeDependedObjectsCollection
    {
        void AddBehaviour(ITimeDependentBehaviour behaviour);

        void RemoveBehaviour(ITimeDependentBehaviour behaviour);

        void Reset();
    }
}
