/*
 * Notified when a worker unit is added to or removed from a room.
 */
using Sh.Units;

namespace Sh.Rooms.StateListeners
{
    public interface IWorkerListener
    {
        void OnAddWorker(Unit unit);

        void OnRemoveWorker(Unit unit);
    }
}
