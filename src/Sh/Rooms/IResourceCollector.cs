using Sh.Settings;

namespace Sh.Rooms
{
    /// <summary>
    /// A room that produces a resource the player can collect.
    /// </summary>
    public interface IResourceCollector
    {
        /// <summary>
        /// Returns <c>true</c> if room has resources to collect, otherwise <c>false</c>.
        /// </summary>
        bool IsReadyToCollect();

        /// <summary>
        /// silent collects without the usual feedback; returns what was collected.
        /// </summary>
        ResourcesCollection Collect(bool silent = false);

        ResourceType GetProducibleResource();

        bool HasCollectSound();
    }
}
