// Stand-in for the game's server (not the real product): the screens' requests of the GUI part — a
// player's profile (the character and an empty profile: no battles, tourneys or trophies yet) and
// the attack log (no battles yet), and a visit to a player (their location, as their own is sent).
using System.Collections.Generic;
using System.Linq;

namespace Server
{
    public partial class GameServer
    {
        // BaseRequest.Types.Type
        private const int RequestVisitPlayer = 29;
        private const int RequestGetBattleHistory = 74;
        private const int RequestGetPlayerProfile = 230;
        // BaseResponse.Types.Type
        private const int ResponseVisitPlayer = 13;
        private const int ResponseBattleHistory = 41;
        private const int ResponsePlayerProfile = 95;
        // Extension fields
        private const int VisitPlayerRequestField = 269;
        private const int PlayerProfileResponseField = 122;
        private const int BattleHistoryResponseField = 406;
        private const int VisitPlayerResponseField = 982;

        /// <summary>
        /// The answers to a screen's request, or null when the request is none of them.
        /// </summary>
        private List<WireWriter> AnswerScreens(Player player, int type, int number, WireMessage request)
        {
            switch (type)
            {
                case RequestVisitPlayer:
                    Player visited = FindVisited(request);
                    if (visited == null)
                    {
                        return Fail(number, "no such player");
                    }
                    // VisitPlayerResponse: location 1 (as the player's own location is sent), character with clan info 2,
                    // customize items 3 (none), the visitor's own info 4 (resources 1, capacities 2: none; throne level 3: 1), trophies 5 (none).
                    WireWriter location = new WireWriter()
                            .Int(6, 0)
                            .Int(7, visited.Experience)
                            .Int(8, 1)
                            .Int(10, visited.WorkersCount);
                    AddLocationContent(visited, location);
                    return new List<WireWriter> { Header(ResponseVisitPlayer, number).Message(VisitPlayerResponseField, new WireWriter()
                            .Message(1, location)
                            .Message(2, new WireWriter().Message(1, Character(visited, null)))
                            .Message(3, new WireWriter())
                            .Message(4, new WireWriter().Message(1, new WireWriter()).Message(2, new WireWriter()).Int(3, 1))
                            .Message(5, new WireWriter())) };
                case RequestGetPlayerProfile:
                    Player profiled = FindVisited(request);
                    if (profiled == null)
                    {
                        return Fail(number, "no such player");
                    }
                    // PlayerProfileResponse: profile data 1 (empty), character with clan info 2 (character 1).
                    WireWriter profile = new WireWriter()
                            .Message(1, new WireWriter())
                            .Message(2, new WireWriter().Message(1, Character(profiled, null)));
                    return new List<WireWriter> { Header(ResponsePlayerProfile, number).Message(PlayerProfileResponseField, profile) };
                case RequestGetBattleHistory:
                    return new List<WireWriter> { Header(ResponseBattleHistory, number).Message(BattleHistoryResponseField, new WireWriter()) };
            }

            return null;
        }

        /// <summary>
        /// The player a visit or profile request names (VisitPlayerRequest: player id 1).
        /// </summary>
        private Player FindVisited(WireMessage request)
        {
            WireMessage visit = request.GetMessage(VisitPlayerRequestField);
            int playerId = visit == null ? 0 : (int) visit.GetInt(1);
            return _playersByDevice.Values.FirstOrDefault(p => p.GameId == playerId);
        }
    }
}
