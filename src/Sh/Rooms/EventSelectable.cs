using Sh.Location;

namespace Sh.Rooms
{
    /// <summary>
    /// The boss of a room's random event; tapping it resolves the event.
    /// </summary>
    public class EventSelectable : SelectableByColliderObject
    {
        private int _roomId;

        public void Init(int roomId)
        {
            _roomId = roomId;
        }

        public override void Select()
        {
            Game.Instance.Location.RandomEventsManager.ResolveRoomEvent(_roomId, true);
        }
    }
}
