// Stand-in for the game's server (not the real product): the plain travel zones of the battle map —
// their settings section and the state of their points in the travel map the client is sent.
using System.Collections.Generic;

namespace Server
{
    public partial class GameServer
    {
        // Settings section (field number of the package): DataHelperTravelMap reads tag 154.
        private const int TravelZonesSection = 19;
        public const int TravelZoneId = 1;
        public const int TravelPointsCount = 4;
        public const int TravelPointFoodPrice = 10;
        public const int TravelPointRewardGold = 50;
        // Sh.Settings.TravelZone.Types.ZoneType / TravelPoint.Types.Type / TravelPoint.Types.Background
        private const int ZoneTypeDefault = 1;
        private const int PointTypePve = 1;
        private const int BackgroundForest = 1;
        // ResourceType GOLD; a point's reward, its gold (a Reward of resources)
        private const int TravelRewardGold = 3;
        private static readonly LotteryPrize TravelPointPrize = new LotteryPrize(0, 0, TravelRewardGold, TravelPointRewardGold);

        // The plain points each player has passed (by game id).
        private readonly Dictionary<int, List<int>> _passedPoints = new Dictionary<int, List<int>>();

        /// <summary>
        /// Sh.Settings.TravelZone: id 1, title 2, travel points 5, type 6. Each TravelPoint: id 1, food
        /// price 4, title 6, type 8, position 9..11, battle background 12, complete required 15; one
        /// zone of PvE points in a row, all open (no restrictions).
        /// </summary>
        public static void WriteTravelZoneSettings(WireWriter package)
        {
            WireWriter zone = new WireWriter().Int(1, TravelZoneId).String(2, "LID.TravelZone." + TravelZoneId);
            for (int point = 1; point <= TravelPointsCount; point++)
            {
                zone.Message(5, new WireWriter()
                        .Int(1, point)
                        .Int(4, TravelPointFoodPrice)
                        .String(6, "LID.TravelPoint." + point)
                        .Int(8, PointTypePve)
                        .Float(9, 10f * point)
                        .Float(10, 0f)
                        .Float(11, 5f * point)
                        .Int(12, BackgroundForest)
                        .Bool(15, true));
            }
            AddPvpSettingsPoint(zone);
            package.Message(TravelZonesSection, zone.Int(6, ZoneTypeDefault));
            WriteFestivalTravelZone(package);
        }

        /// <summary>
        /// The plain zone's points in the travel map (TravelMapResponse field 1, PointState: point id 1,
        /// rewards 2, mobs 3): each guarded by one fighter and giving gold; the points the player has
        /// passed (field 2).
        /// </summary>
        private void AddPvePoints(Player player, WireWriter travelMap)
        {
            foreach (int passed in PassedPoints(player))
            {
                travelMap.Int(2, passed);
            }
            for (int point = 1; point <= TravelPointsCount; point++)
            {
                travelMap.Message(1, new WireWriter()
                        .Int(1, point)
                        .Message(2, TravelPointPrize.Reward())
                        .Message(3, BattleObject(1, SideDefender, WireMessage.Parse(PlainFighter("guard", 50).ToArray()))));
            }
        }

        private List<int> PassedPoints(Player player)
        {
            List<int> passed;
            if (!_passedPoints.TryGetValue(player.GameId, out passed))
            {
                passed = new List<int>();
                _passedPoints[player.GameId] = passed;
            }
            return passed;
        }

        /// <summary>
        /// The travel map the client takes after its location (CURRENT_LOCATION_DATA), as the answer
        /// to GET_TRAVEL_MAP gives it.
        /// </summary>
        private WireWriter TravelMapAfterLocation(Player player)
        {
            return AnswerInvasions(player, RequestGetTravelMap, 0, null)[0];
        }
    }
}
