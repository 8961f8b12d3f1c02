/*
 * Notified when rooms stack together and when one unstacks, with a flag that marks the source
 * room.
 */
using System.Collections.Generic;

namespace Sh.Rooms.StateListeners
{
    public interface IRoomStackListener
    {
        void OnStack(List<RoomBase> stackedRooms);

        void OnUnstack(RoomBase unstackedRoom, bool isSource);
    }
}
