// Stand-in for the game's server (not the real product): the location's random event: a boss in the
// arsenal, started with the player's location and sent after each location load until a tap on it or
// the room's worker resolves it.
using System.Collections.Generic;

namespace Server
{
    public partial class GameServer
    {
        // DataHelperRandomEvents reads the events at tag 386 = field 48.
        private const int RandomEventsSection = 48;
        public const int ArsenalBossEventId = 1;
        // BaseRequest.Types.Type and its extension; BaseResponse.Types.Type and its extension
        private const int RequestResolveRandomEvent = 83;
        private const int ResolveRandomEventRequestField = 703;
        private const int ResponseRandomEventState = 220;
        private const int RandomEventResponseField = 227;

        /// <summary>
        /// Sh.Settings.RandomEvents: room events 1 (id 1, boss 2 (MobSkeletonVisual, no skeleton), boss
        /// icon 3, fight duration 7 in seconds).
        /// </summary>
        public static void WriteRandomEventSettings(WireWriter package)
        {
            package.Message(RandomEventsSection, new WireWriter().Message(1, new WireWriter()
                    .Int(1, ArsenalBossEventId)
                    .Message(2, new WireWriter())
                    .String(3, "fire")
                    .Float(7, 1f)));
        }

        /// <summary>
        /// The running event after the location (LOCATION_RANDOM_EVENT_STATE; RandomEventResponse: id 1,
        /// event 2, its rooms 4).
        /// </summary>
        private void AddRandomEventAfterLocation(Player player, WireWriter pack)
        {
            PlayerLocation state = GetLocation(player);
            if (state.EventRooms.Count == 0)
            {
                return;
            }
            WireWriter running = new WireWriter().Int(1, state.EventId).Int(2, ArsenalBossEventId);
            state.EventRooms.ForEach(room => running.Int(4, room));
            pack.Message(1, Header(ResponseRandomEventState, 0).Message(RandomEventResponseField, running));
        }

        /// <summary>
        /// RESOLVE_RANDOM_EVENT (event 1, room 2) ends the event in that room. No update
        /// (LOCATION_RANDOM_EVENT_UPDATE) comes with the answer: the client ends the room's event
        /// after sending, and an update handled before that would end it twice. Null for other requests.
        /// </summary>
        private List<WireWriter> AnswerRandomEvents(PlayerLocation state, int type, int number, WireMessage request)
        {
            if (type != RequestResolveRandomEvent)
            {
                return null;
            }
            WireMessage resolve = request.GetMessage(ResolveRandomEventRequestField);
            if (resolve == null || (int) resolve.GetInt(1) != state.EventId || !state.EventRooms.Remove((int) resolve.GetInt(2)))
            {
                return Fail(number, "no such random event");
            }
            return new List<WireWriter> { Header(ResponseStatus, number) };
        }
    }
}
