/*
 * Room state that loads from and saves into a RoomEntry and initializes from the room settings.
 */
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Rooms
{
    public interface IRoomStateHolder
    {
        void Load(RoomEntry roomEntry);

        void Save(RoomEntry builder);

        void InitWithRoomProto(Room roomProto);
    }
}
