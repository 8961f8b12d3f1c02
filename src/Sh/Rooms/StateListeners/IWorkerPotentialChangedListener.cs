/*
 * Notified when a worker unit's potential changes.
 */
using Sh.Units;

namespace Sh.Rooms.StateListeners
{
    public interface IWorkerPotentialChangedListener
    {
        void OnWorkerPotentialChanged(Unit worker);
    }
}
