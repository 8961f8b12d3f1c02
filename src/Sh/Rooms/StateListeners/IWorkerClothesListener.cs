/*
 * Notified just before and just after a worker unit's clothes change.
 */
using Sh.Units;

namespace Sh.Rooms.StateListeners
{
    public interface IWorkerClothesListener
    {
        void OnBeforeClothesChanged(Unit unit);

        void OnAfterClothesChanged(Unit unit);
    }
}
