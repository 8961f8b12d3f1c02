// Stand-in for the game's server (not the real product): the regional invasion, answered from the
// invasion of the settings package and the clock.
using System.Collections.Generic;

namespace Server
{
    public partial class GameServer
    {
        // BaseRequest.Types.Type / BaseResponse.Types.Type
        private const int RequestGetInvasion = 95;
        private const int RequestGetTravelMap = 46;
        private const int ResponseCurrentLocationData = 198;
        private const int ResponseUpdateRegionalState = 249;
        // Extension fields
        private const int InvasionResponseField = 229;
        private const int TravelMapResponseField = 703;
        // The invasion of the settings (WriteInvasionSettings): an hour long, a wave every ten
        // minutes, three points to clear.
        public const int InvasionId = 1;
        private const int InvasionSeconds = 3600;
        private const int InvasionWaveSeconds = 600;
        public const int InvasionPointsCount = 3;
        private static readonly LotteryPrize InvasionPointPrize = new LotteryPrize(0, 0, LotteryResource, 100);

        /// <summary>
        /// The answers to an invasion request, or null when the request is none of them.
        /// </summary>
        private List<WireWriter> AnswerInvasions(Player player, int type, int number, WireMessage request)
        {
            switch (type)
            {
                case RequestGetInvasion:
                    return new List<WireWriter> { Header(ResponseUpdateRegionalState, number).Message(InvasionResponseField, Invasion(player)) };
                case RequestGetTravelMap:
                {
                    // The travel map: the passed points, the running invasion's points and the festival zone's.
                    WireWriter travelMap = new WireWriter();
                    AddPvePoints(player, travelMap);
                    AddPvpPoints(player, travelMap);
                    AddInvasionPoints(travelMap);
                    AddFestivalPoints(travelMap);
                    return new List<WireWriter> { Header(ResponseCurrentLocationData, number).Message(TravelMapResponseField, travelMap) };
                }
                default:
                    return AnswerCrusade(player, type, number, request);
            }
        }

        /// <summary>
        /// The invasion runs every hour from its start, at the player's throne grade, its last wave
        /// at the last ten minutes' start; no point of it is cleared here.
        /// </summary>
        private WireWriter Invasion(Player player)
        {
            int start = Now() - Now() % InvasionSeconds;
            return new WireWriter()
                    .Int(1, InvasionId)
                    .Int(2, 0)
                    .Int(3, start)
                    .Int(4, start + InvasionSeconds)
                    .Int(5, ThroneGrade(player))
                    .Int(6, 0)
                    .Int(10, Now() - (Now() - start) % InvasionWaveSeconds);
        }

        /// <summary>
        /// The running invasion's points on the travel map (TravelMapResponse field 6): the first
        /// travel points, each guarded by one fighter and giving food.
        /// </summary>
        private static void AddInvasionPoints(WireWriter travelMap)
        {
            for (int point = 1; point <= InvasionPointsCount; point++)
            {
                travelMap.Message(6, new WireWriter()
                        .Int(1, point)
                        .Message(2, InvasionPointPrize.Reward())
                        .Message(3, BattleObject(1, SideDefender, WireMessage.Parse(PlainFighter("guard", 50).ToArray()))));
            }
        }
    }
}
