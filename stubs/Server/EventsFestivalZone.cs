// Stand-in for the game's server (not the real product): the festival's travel zone — its settings,
// its state in the festival and its points in the travel map — and the festival's rewarded ad.
namespace Server
{
    public partial class GameServer
    {
        // Settings section (field number of the package): DataHelperFestivals reads tag 922.
        private const int FestivalTravelZonesSection = 115;
        // FestivalContentType TRAVEL_ZONE; TravelZoneFestivalContent / FestivalTravelZoneState extensions
        private const int FestivalContentTravelZone = 10;
        private const int TravelZoneFestivalContentField = 102;
        private const int FestivalTravelZoneStateField = 104;
        // FestivalContentType SHOW_ADS and its ShowAdsFestivalContent extension; its GuiType LOTTERY
        private const int FestivalContentShowAds = 4;
        private const int ShowAdsFestivalContentField = 106;
        private const int FestivalAdsForLottery = 1;
        // The festival's rewarded ad (for its lottery): its placement, the food a watch brings, the
        // cooldown between watches.
        public const string FestivalAdsPlacement = "festival_lottery";
        public const int FestivalAdFood = 100;
        private const int FestivalAdCooldownSeconds = 600;
        // The festival's one travel zone: its map is renewed every hour (a forced renewal costs
        // diamonds, not before five minutes after the last), with three points.
        public const int FestivalTravelZoneId = 2;
        public const int FestivalZoneResetSeconds = 3600;
        public const int FestivalZoneFirstPointId = 101;
        public const int FestivalZonePointsCount = 3;
        public const int FestivalZonePointFood = 150;
        public const int FestivalZonePointPrice = 20;
        private static readonly LotteryPrize FestivalPointPrize = new LotteryPrize(0, 0, LotteryResource, FestivalZonePointFood);

        /// <summary>
        /// The festival's content of the travel zone (its third content).
        /// </summary>
        private static WireWriter FestivalTravelZoneContent()
        {
            return new WireWriter()
                    .Int(1, 3)
                    .Int(2, FestivalContentTravelZone)
                    .Int(3, 0)
                    .Message(TravelZoneFestivalContentField, new WireWriter().Int(1, FestivalTravelZoneId));
        }

        /// <summary>
        /// The festival's rewarded ad for its lottery (its fourth content).
        /// </summary>
        private static WireWriter FestivalShowAdsContent()
        {
            return new WireWriter()
                    .Int(1, 4)
                    .Int(2, FestivalContentShowAds)
                    .Int(3, 0)
                    .Message(ShowAdsFestivalContentField, new WireWriter()
                            .String(1, FestivalAdsPlacement)
                            .Int(2, FestivalAdsForLottery)
                            .Int(3, LotteryResource)
                            .Int(4, FestivalAdFood)
                            .Int(5, FestivalAdCooldownSeconds));
        }

        /// <summary>
        /// FestivalTravelZone: zone id 1, reset settings 2 (interval 1, forced reset locked for 2,
        /// warning 3, prices by throne 4), a point's attack prices by throne 3 (ValueByThrone: throne 1, value 2).
        /// </summary>
        private static void WriteFestivalTravelZoneSettings(WireWriter package)
        {
            WireWriter reset = new WireWriter().Int(1, FestivalZoneResetSeconds).Int(2, 300).Int(3, 600);
            WireWriter zone = new WireWriter().Int(1, FestivalTravelZoneId);
            for (int grade = 1; grade <= 10; grade++)
            {
                reset.Message(4, new WireWriter().Int(1, grade).Int(2, LotteryDiamondsSpinPrice));
                zone.Message(3, new WireWriter().Int(1, grade).Int(2, FestivalZonePointPrice));
            }
            package.Message(FestivalTravelZonesSection, zone.Message(2, reset));
        }

        /// <summary>
        /// Its travel zone (a festival zone, type 3) with its points (festival points, type 4), among
        /// the travel zones of the settings (WriteTravelZoneSettings).
        /// </summary>
        private static void WriteFestivalTravelZone(WireWriter package)
        {
            WireWriter zone = new WireWriter().Int(1, FestivalTravelZoneId).String(2, "LID.TravelZone." + FestivalTravelZoneId);
            for (int point = FestivalZoneFirstPointId; point < FestivalZoneFirstPointId + FestivalZonePointsCount; point++)
            {
                zone.Message(5, new WireWriter().Int(1, point).String(6, "LID.TravelPoint." + point).Int(8, 4)
                        .Float(9, point - FestivalZoneFirstPointId).Float(10, 0f).Float(11, 0f).Int(12, BackgroundForest));
            }
            package.Message(TravelZonesSection, zone.Int(6, 3));
        }

        /// <summary>
        /// The zone's state in the festival: its map is next renewed at the next full hour.
        /// </summary>
        private static WireWriter FestivalTravelZoneState()
        {
            return new WireWriter()
                    .Int(1, FestivalContentTravelZone)
                    .Message(FestivalTravelZoneStateField, new WireWriter()
                            .Int(1, FestivalTravelZoneId)
                            .Int(2, Now() - Now() % FestivalZoneResetSeconds + FestivalZoneResetSeconds));
        }

        /// <summary>
        /// The zone's points in the travel map (TravelMapResponse field 5, FestivalPoint: id 1,
        /// rewards 2, generated enemies 3, enemies initialized 7): each guarded by one fighter and
        /// giving food.
        /// </summary>
        private static void AddFestivalPoints(WireWriter travelMap)
        {
            for (int point = FestivalZoneFirstPointId; point < FestivalZoneFirstPointId + FestivalZonePointsCount; point++)
            {
                travelMap.Message(5, new WireWriter()
                        .Int(1, point)
                        .Message(2, FestivalPointPrize.Reward())
                        .Message(3, BattleObject(1, SideDefender, WireMessage.Parse(PlainFighter("guard", 50).ToArray())))
                        .Bool(7, true));
            }
        }
    }
}
