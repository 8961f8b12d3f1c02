using Sh.Rooms;
using Sh.Settings;

namespace Sh.Clans
{
    /// <summary>
    /// Remembers the player's clan hall while they visit other locations: it is read from the
    /// location only while the player is at home.
    /// </summary>
    public class ClanManagerCrossLocationState
    {
        private Room _clanRoomArticle;

        public Room GetClanRoomArticle()
        {
            if (Game.IsOurNormalLocation())
            {
                RoomBase room = Game.Instance.Location.Rooms.GetRoomByType(Room.Types.Type.CLAN_HALL);
                _clanRoomArticle = room == null ? null : room.Room;
            }
            return _clanRoomArticle;
        }

        public void Dispose()
        {
            _clanRoomArticle = null;
        }
    }
}
