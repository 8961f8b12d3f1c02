/*
 * Notified when a unit is added or removed as an afore worker.
 */
using Sh.Units;

namespace Sh.Rooms.StateListeners
{
    public interface IAforeWorkerListener
    {
        void OnAddWorkerAfore(Unit unit);

        void OnRemoveWorkerAfore(Unit unit);
    }
}
