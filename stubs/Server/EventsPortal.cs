// Stand-in for the game's server (not the real product): the portal event this server runs, its
// settings section, and the portal requests, answered from a small state of the players.
using System.Collections.Generic;

namespace Server
{
    public partial class GameServer
    {
        // BaseRequest.Types.Type
        private const int RequestGetPortal = 138;
        private const int RequestGetFirstPortalLevelWins = 139;
        private const int RequestGetPortalFarmersTop = 142;
        private const int RequestBuyPortalShopGood = 140;
        private const int RequestAttackPortalLevel = 141;
        // BaseResponse.Types.Type
        private const int ResponsePortalLevelWins = 230;
        private const int ResponsePortalState = 232;
        private const int ResponsePortalTopRating = 233;
        // Extension fields
        private const int PortalResponseField = 236;
        private const int FirstPortalLevelWinsResponseField = 942;
        private const int PortalFarmersTopResponseField = 943;
        private const int PortalShopGoodIdRequestField = 706;
        private const int PortalLevelRequestField = 952;
        private const int PortalRewardListGoodField = 116;
        // ShopGood.Types.Type, CategoryType, ResourceType
        private const int PortalShopGoodRewardList = 16;
        private const int PortalShopCategory = 6;
        private const int PortalSoul = 8;
        // Settings sections (field numbers of the package)
        private const int PortalSection = 63;
        private const int TourneySection = 76;
        private const int InvasionsSection = 50;

        // The portal this server runs: three levels, open from the player's first location for
        // six days of battles and a day of shop; its resource allows this many points.
        public const int PortalLevelsCount = 3;
        private const int PortalBattleSeconds = 6 * 24 * 3600;
        private const int PortalShopSeconds = 24 * 3600;
        private const int PortalResourceLimit = 1000;
        // The portal shop's one good: food for souls.
        public const int PortalShopGoodId = 9001;
        public const int PortalShopGoodSouls = 50;
        private const int PortalShopGoodFood = 300;
        // A level's win: its rating (times the level) and souls.
        public const int PortalLevelRating = 10;
        public const int PortalLevelSouls = 20;

        // Per player: the wins of each portal level (by level).
        private readonly Dictionary<int, Dictionary<int, int>> _portalWins = new Dictionary<int, Dictionary<int, int>>();

        /// <summary>
        /// The answers to a portal request, or null when the request is none of them.
        /// </summary>
        private List<WireWriter> AnswerPortal(Player player, int type, int number, WireMessage request)
        {
            switch (type)
            {
                case RequestGetPortal:
                    return new List<WireWriter> { PortalState(player, number) };
                case RequestGetFirstPortalLevelWins:
                    return new List<WireWriter> { Header(ResponsePortalLevelWins, number).Message(FirstPortalLevelWinsResponseField, new WireWriter()
                            .Message(1, new WireWriter())) };
                case RequestGetPortalFarmersTop:
                    return new List<WireWriter> { PortalFarmersTop(number) };
                case RequestBuyPortalShopGood:
                    return new List<WireWriter> { BuyPortalShopGood(player, number, request.GetMessage(PortalShopGoodIdRequestField)) };
                case RequestAttackPortalLevel:
                    return new List<WireWriter> { AttackPortalLevel(player, number, request.GetMessage(PortalLevelRequestField)) };
                default:
                    return AnswerInvasions(player, type, number, request);
            }
        }

        /// <summary>
        /// The portal as the player sees it: open since the festival start, its rating (rating 4)
        /// from the levels won, the first level open and each next one once the one before is
        /// done (levels 7: level 1, wins 2, open 3, done 4).
        /// </summary>
        private WireWriter PortalState(Player player, int number)
        {
            int open = GetLottery(player).FestivalStart - 60;
            int rating = 0;
            for (int level = 1; level <= PortalLevelsCount; level++)
            {
                rating += PortalLevelRating * level * PortalLevelWins(player, level);
            }
            WireWriter portal = new WireWriter()
                    .Int(1, open)
                    .Message(2, new WireWriter().Int(1, 0).Int(2, PortalResourceLimit))
                    .Int(3, open + PortalBattleSeconds)
                    .Int(4, rating);
            for (int level = 1; level <= PortalLevelsCount; level++)
            {
                portal.Message(7, new WireWriter().Int(1, level).Int(2, PortalLevelWins(player, level))
                        .Bool(3, level == 1 || PortalLevelWins(player, level - 1) > 0).Bool(4, PortalLevelWins(player, level) > 0));
            }
            portal.Int(10, ThroneGrade(player)).Message(11, new WireWriter());
            return Header(ResponsePortalState, number).Message(PortalResponseField, portal);
        }

        private int PortalLevelWins(Player player, int level)
        {
            Dictionary<int, int> wins;
            int count;
            return _portalWins.TryGetValue(player.GameId, out wins) && wins.TryGetValue(level, out count) ? count : 0;
        }

        /// <summary>
        /// An open level's battle: the player's fighter against the level's guard (as a travel
        /// point's battle), won, which counts the level's win, its rating and its souls.
        /// </summary>
        private WireWriter AttackPortalLevel(Player player, int number, WireMessage request)
        {
            int level = request != null ? (int) request.GetInt(1) : 0;
            if (level < 1 || level > PortalLevelsCount || (level > 1 && PortalLevelWins(player, level - 1) == 0))
            {
                return Error(number, "portal level " + level + " can not be attacked");
            }
            if (!_portalWins.ContainsKey(player.GameId))
            {
                _portalWins[player.GameId] = new Dictionary<int, int>();
            }
            _portalWins[player.GameId][level] = PortalLevelWins(player, level) + 1;
            GetLocation(player).Add(PortalSoul, PortalLevelSouls);
            WireWriter battle = new WireWriter()
                    .Int(1, PveBattleType)
                    .Message(2, new WireWriter().Int(1, player.GameId).String(2, player.Name))
                    .Message(3, new WireWriter().Int(1, 0).String(2, "Portal " + level))
                    .Message(5, BattleObject(1, SideAttacker, WireMessage.Parse(PlainFighter("fighter", 100).ToArray())))
                    .Message(5, BattleObject(2, SideDefender, WireMessage.Parse(PlainFighter("guard", 50).ToArray())))
                    .Int(7, CustomBattleSeed)
                    .String(9, "FOREST");
            return Header(ResponseAttackResult, number).Message(AttackResultResponseField, new WireWriter().Message(1, battle));
        }

        /// <summary>
        /// Every player of this server, with the portal points each has scored (none here).
        /// </summary>
        private WireWriter PortalFarmersTop(int number)
        {
            WireWriter characters = new WireWriter();
            WireWriter top = new WireWriter();
            foreach (Player player in _playersByDevice.Values)
            {
                characters.Message(1, new WireWriter().Message(1, new WireWriter()
                        .Int(1, player.GameId).String(2, player.Name).Int(3, 1).Int(4, 0).Int(5, ThroneGrade(player))));
                top.Message(2, new WireWriter().Int(1, player.GameId).Int(2, 0));
            }
            return Header(ResponsePortalTopRating, number).Message(PortalFarmersTopResponseField, top.Message(1, characters));
        }

        /// <summary>
        /// The portal shop's good is paid in souls from the player's resources and brings its food.
        /// </summary>
        private WireWriter BuyPortalShopGood(Player player, int number, WireMessage request)
        {
            int goodId = request != null ? (int) request.GetInt(1) : 0;
            int souls;
            GetLocation(player).Resources.TryGetValue(PortalSoul, out souls);
            if (goodId != PortalShopGoodId || souls < PortalShopGoodSouls)
            {
                return Error(number, "portal shop good " + goodId + " can not be bought");
            }
            GetLocation(player).Add(PortalSoul, -PortalShopGoodSouls);
            GetLocation(player).Add(LotteryResource, PortalShopGoodFood);
            return Header(ResponseStatus, number);
        }

        /// <summary>
        /// The invasion this server knows: an hour long, three points to clear at any throne grade
        /// from 1 to 10, with a bonus of food for clearing all three.
        /// </summary>
        private static void WriteInvasionSettings(WireWriter package)
        {
            WireWriter invasion = new WireWriter().Int(1, 1).Int(2, 3600).Int(3, 600);
            for (int grade = 1; grade <= 10; grade++)
            {
                invasion.Message(5, new WireWriter()
                        .Int(1, grade)
                        .Int(2, 10 * grade)
                        .Message(3, new WireWriter()
                                .Int(1, 0)
                                .Int(2, 3)
                                .Message(3, new WireWriter()
                                        .Int(1, 3)
                                        .Message(2, new LotteryPrize(0, 0, LotteryResource, 100).Reward()))));
            }
            package.Message(InvasionsSection, invasion);
        }

        /// <summary>
        /// The portal's settings (its levels, shop of one good, and top), the tourney's (an empty shop
        /// and seasons) and the invasion's, for the settings package.
        /// </summary>
        private static void WritePortalSettings(WireWriter package)
        {
            WireWriter portal = new WireWriter();
            for (int level = 1; level <= PortalLevelsCount; level++)
            {
                portal.Message(1, new WireWriter().Int(1, level).Int(2, 50 * level).String(3, "portal_level_" + level).Int(8, 100 * level));
            }
            portal.Int(2, PortalLevelsCount)
                    .Int(3, 7 * 24 * 3600)
                    .Int(4, PortalBattleSeconds)
                    .Int(5, PortalShopSeconds)
                    .Int(6, 1)
                    .Message(7, new WireWriter().Int(1, 10))
                    .Message(8, new WireWriter().Message(1, new WireWriter()
                            .String(1, "LID.Portal.Shop.Category.Main")
                            .Message(2, new WireWriter()
                                    .Int(1, PortalShopGoodId)
                                    .Int(2, PortalShopGoodRewardList)
                                    .Message(3, new WireWriter().Message(1, new WireWriter().Int(1, PortalSoul).Int(2, PortalShopGoodSouls)))
                                    .Int(4, PortalShopCategory)
                                    .Message(PortalRewardListGoodField, new WireWriter().Message(1, new LotteryPrize(0, 0, LotteryResource, PortalShopGoodFood).Reward())))));
            package.Message(PortalSection, portal);
            WireWriter tourney = new WireWriter();
            for (int grade = 1; grade <= 10; grade++)
            {
                WireWriter byGrade = new WireWriter().Int(1, grade);
                foreach (int participationType in new[] { TourneyFree, TourneyTicket, TourneyFood })
                {
                    // The winner (place 1) gets food.
                    byGrade.Message(2, new WireWriter().Int(1, participationType)
                            .Message(2, new WireWriter()
                                    .Message(1, new WireWriter().Int(1, 1).Int(2, 1))
                                    .Message(2, new LotteryPrize(0, 0, LotteryResource, TourneyFoodPrice * 5).Reward())));
                }
                tourney.Message(1, byGrade.Int(3, TourneyTicketPrice).Int(4, TourneyFoodPrice));
            }
            // The news of a tourney's end (TourneySettings 6 to 10: super prize, winner, no reward,
            // season, default; NewsMessage: title, text, image).
            for (int field = 6; field <= 10; field++)
            {
                tourney.Message(field, new WireWriter().String(1, "LID.Tourney.News.Title" + field).String(2, "LID.Tourney.News.Text").String(3, "tourney_news"));
            }
            package.Message(TourneySection, tourney.Message(2, new WireWriter()).Message(3, new WireWriter()).Int(5, TourneyPhases));
            WriteInvasionSettings(package);
        }
    }
}
