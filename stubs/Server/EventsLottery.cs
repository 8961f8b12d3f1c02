// Stand-in for the game's server (not the real product): the festival this server runs (a
// lottery and a shop), its settings sections, and the lottery and festival shop requests,
// answered from a small state of each player's prizes and resources.
using System.Collections.Generic;
using System.Linq;

namespace Server
{
    public partial class GameServer
    {
        // BaseRequest.Types.Type
        private const int RequestGetLotteryState = 327;
        private const int RequestSpinLottery = 328;
        private const int RequestApplyLotteryReward = 355;
        private const int RequestBuyFestivalGood = 334;
        // BaseResponse.Types.Type
        private const int ResponseLotteryState = 152;
        private const int ResponseSpinLotteryReward = 153;
        private const int ResponseFestivalsState = 203;
        // Extension fields
        private const int LotteryIdRequestField = 950;
        private const int SpinLotteryRequestField = 951;
        private const int LotteryStateResponseField = 940;
        private const int SpinLotteryRewardResponseField = 941;
        private const int FestivalStateResponseField = 944;
        private const int LotteryResourcesRewardField = 100;
        private const int BuyFestivalShopGoodRequestField = 954;
        private const int ShopFestivalContentField = 100;
        private const int FestivalShopContentStateField = 101;
        private const int FestivalRewardListGoodField = 116;
        // Reward.Types.Type, FestivalContentType
        private const int LotteryRewardTypeResources = 1;
        private const int FestivalContentLottery = 1;
        private const int FestivalContentShop = 5;
        private const int FestivalShopGoodRewardList = 16;
        private const int FestivalShopGoodCategory = 7;
        // FestivalShopVisual.Types.Type: the shop shows as an offer's page.
        private const int FestivalShopVisualLikeOffer = 1;
        // Settings sections (field numbers of the package) and the festival content extension
        private const int FestivalsSection = 102;
        private const int LotteriesSection = 103;
        private const int LotteryFestivalContentField = 103;
        private const int FestivalShopsSection = 106;
        private const int FestivalGoodsSection = 107;

        // The festival this server runs: one lottery, open to throne grades 1 to 10, spun for food
        // or diamonds; it lasts a week from the player's registration.
        public const int EventsFestivalId = 1;
        public const int EventsLotteryId = 1;
        public const int LotteryResource = 2;
        public const int LotteryDiamond = 4;
        public const int LotteryResourcesSpinPrice = 100;
        public const int LotteryDiamondsSpinPrice = 5;
        private const int FestivalSeconds = 7 * 24 * 3600;
        // The festival's shop: one group with one good, diamonds for food.
        public const int FestivalShopId = 1;
        public const int FestivalShopGoodId = 9101;
        public const int FestivalShopGoodFood = 200;
        private const int FestivalShopGoodDiamonds = 5;
        private static readonly LotteryPrize[] LotteryPrizes =
        {
            new LotteryPrize(1, 0, LotteryResource, 500),
            new LotteryPrize(2, 1, LotteryDiamond, 10)
        };

        private readonly Dictionary<int, LotteryState> _lotteries = new Dictionary<int, LotteryState>();

        /// <summary>
        /// The answers to a lottery request, or null when the request is none of them.
        /// </summary>
        private List<WireWriter> AnswerLottery(Player player, int type, int number, WireMessage request)
        {
            switch (type)
            {
                case RequestGetLotteryState:
                    return new List<WireWriter> { LotteryStateAnswer(player, number) };
                case RequestSpinLottery:
                    return new List<WireWriter> { SpinLottery(player, number, request.GetMessage(SpinLotteryRequestField)) };
                case RequestApplyLotteryReward:
                    return new List<WireWriter> { ApplyLotteryReward(player, number) };
                case RequestBuyFestivalGood:
                    return new List<WireWriter> { BuyFestivalGood(player, number, request.GetMessage(BuyFestivalShopGoodRequestField)) };
                default:
                    return AnswerPortal(player, type, number, request);
            }
        }

        /// <summary>
        /// The location, followed (once it is loaded on the client) by the festivals running for the
        /// player, the portal, the tourney, the crusade's short state and the running invasion, when
        /// the served settings hold them.
        /// </summary>
        private byte[] LocationWithFestivals(Player player, int number)
        {
            WireWriter answers = new WireWriter().Message(1, Location(player, number));
            if (WireMessage.Parse(_settings).GetBytes(FestivalsSection) != null)
            {
                answers.Message(1, FestivalsState(player, 0));
            }
            if (WireMessage.Parse(_settings).GetBytes(PortalSection) != null)
            {
                answers.Message(1, PortalState(player, 0));
            }
            if (WireMessage.Parse(_settings).GetBytes(TourneySection) != null)
            {
                answers.Message(1, NewTourneyInfo(player));
            }
            if (WireMessage.Parse(_settings).GetBytes(CrusadeSection) != null)
            {
                answers.Message(1, CrusadeShortState(player, 0));
            }
            if (WireMessage.Parse(_settings).GetBytes(InvasionsSection) != null)
            {
                answers.Message(1, Header(ResponseUpdateRegionalState, 0).Message(InvasionResponseField, Invasion(player)));
            }
            return answers.ToArray();
        }

        /// <summary>
        /// The festivals running for the player: the lottery festival, with its shop's state, and the commander path.
        /// </summary>
        private WireWriter FestivalsState(Player player, int number)
        {
            int start = GetLottery(player).FestivalStart;
            return Header(ResponseFestivalsState, number).Message(FestivalStateResponseField, new WireWriter()
                    .Message(1, new WireWriter()
                            .Int(1, EventsFestivalId)
                            .Message(2, new WireWriter()
                                    .Int(1, FestivalContentShop)
                                    .Message(FestivalShopContentStateField, new WireWriter()
                                            .Int(1, FestivalShopId)
                                            .Int(2, 1)
                                            .Int(5, FestivalShopGoodId)
                                            .Bool(7, true)))
                            .Message(2, FestivalTravelZoneState())
                            .Int(3, start)
                            .Int(4, start + FestivalSeconds))
                    .Message(1, CommanderPathFestival(player)));
        }

        /// <summary>
        /// The festival shop's good is paid in food from the player's resources and brings its
        /// diamonds, told as the reward list of the festival content (FESTIVAL_CONTENT_REWARD).
        /// </summary>
        private WireWriter BuyFestivalGood(Player player, int number, WireMessage request)
        {
            int goodId = request != null ? (int) request.GetInt(2) : 0;
            if (goodId == CommanderPathShopGoodId) return BuyCommanderPathShopGood(player, number);
            int food;
            GetLocation(player).Resources.TryGetValue(LotteryResource, out food);
            if (goodId != FestivalShopGoodId || food < FestivalShopGoodFood)
            {
                return Error(number, "festival good " + goodId + " can not be bought");
            }
            GetLocation(player).Add(LotteryResource, -FestivalShopGoodFood);
            GetLocation(player).Add(LotteryDiamond, FestivalShopGoodDiamonds);
            return Header(ResponseFestivalContentReward, number).Message(RewardListResponseField, new WireWriter()
                    .Message(1, DiamondsReward(FestivalShopGoodDiamonds)));
        }

        private WireWriter LotteryStateAnswer(Player player, int number)
        {
            LotteryState state = GetLottery(player);
            WireWriter lottery = new WireWriter().Int(1, EventsLotteryId).Int(2, ThroneGrade(player));
            foreach (LotteryPrize prize in LotteryPrizes)
            {
                lottery.Message(3, new WireWriter()
                        .Int(1, prize.Id)
                        .Int(2, state.Given(prize.Id))
                        .Message(3, prize.Reward()));
            }
            return Header(ResponseLotteryState, number).Message(LotteryStateResponseField, lottery);
        }

        /// <summary>
        /// Takes the spin's price and draws the next prize in turn that is not given out to its
        /// limit; the prize waits for the player to apply it.
        /// </summary>
        private WireWriter SpinLottery(Player player, int number, WireMessage request)
        {
            int resource = request != null ? (int) request.GetInt(2) : LotteryDiamond;
            int price = resource == LotteryDiamond ? LotteryDiamondsSpinPrice : LotteryResourcesSpinPrice;
            PayForSpin(player, resource, price);

            LotteryState state = GetLottery(player);
            LotteryPrize won = null;
            for (int i = 0; i < LotteryPrizes.Length && won == null; i++)
            {
                LotteryPrize prize = LotteryPrizes[(state.Spins + i) % LotteryPrizes.Length];
                if (prize.MaxReceiveCount <= 0 || state.Given(prize.Id) < prize.MaxReceiveCount)
                {
                    won = prize;
                }
            }
            won = won ?? LotteryPrizes[0];
            state.Spins++;
            state.Pending = won;
            return Header(ResponseSpinLotteryReward, number).Message(SpinLotteryRewardResponseField, new WireWriter()
                    .Int(1, won.Id)
                    .Message(2, won.Reward()));
        }

        /// <summary>
        /// The prize of the last spin is given: it counts as given out, and its resources go to the
        /// player.
        /// </summary>
        private WireWriter ApplyLotteryReward(Player player, int number)
        {
            LotteryState state = GetLottery(player);
            if (state.Pending == null)
            {
                return Error(number, "no lottery prize to apply");
            }

            state.GivenCounts[state.Pending.Id] = state.Given(state.Pending.Id) + 1;
            GiveLotteryPrize(player, state.Pending);
            state.Pending = null;
            return Header(ResponseStatus, number);
        }

        /// <summary>
        /// The grade of the player's throne room, which chooses the lottery's prizes.
        /// </summary>
        private int ThroneGrade(Player player)
        {
            RoomState throne = GetLocation(player).Rooms.FirstOrDefault(room => room.RoomId == SettingsFile.ThroneRoomId);
            return throne != null ? throne.Grade : 1;
        }

        private void PayForSpin(Player player, int resource, int price)
        {
            GetLocation(player).Add(resource, -price);
        }

        private void GiveLotteryPrize(Player player, LotteryPrize prize)
        {
            GetLocation(player).Add(prize.ResourceType, prize.Amount);
        }

        private LotteryState GetLottery(Player player)
        {
            LotteryState state;
            if (!_lotteries.TryGetValue(player.GameId, out state))
            {
                // From the registration: a start taken while the location is written would lie
                // after the times of the answers written before it and sent after it, so the
                // client would end the festival (and drop its lottery) on reading them.
                state = new LotteryState(player.RegistrationTime);
                _lotteries[player.GameId] = state;
            }
            return state;
        }

        /// <summary>
        /// The settings of the festival and its lottery, for the settings package.
        /// </summary>
        public static void WriteEventsSettings(WireWriter package)
        {
            package.Message(FestivalsSection, new WireWriter()
                    .Int(1, EventsFestivalId)
                    .Message(3, new WireWriter()
                            .Int(1, 1)
                            .Int(2, FestivalContentLottery)
                            .Int(3, 0)
                            .Message(LotteryFestivalContentField, new WireWriter().Int(1, EventsLotteryId)))
                    .Message(3, new WireWriter()
                            .Int(1, 2)
                            .Int(2, FestivalContentShop)
                            .Int(3, 0)
                            .Message(ShopFestivalContentField, new WireWriter().Int(1, FestivalShopId)))
                    .Message(3, FestivalTravelZoneContent())
                    .Message(3, FestivalShowAdsContent()));
            package.Message(FestivalsSection, CommanderPathFestivalSettings());
            WriteFestivalTravelZoneSettings(package);
            WriteCrusadeSettings(package);
            package.Message(FestivalShopsSection, new WireWriter()
                    .Int(1, FestivalShopId)
                    .Message(2, new WireWriter().Int(1, FestivalShopVisualLikeOffer))
                    .Message(3, new WireWriter()
                            .Int(1, 1)
                            .Message(5, new WireWriter()
                                    .String(1, "LID.Festival.Shop.Category.Main")
                                    .Message(2, new WireWriter().Int(1, FestivalShopGoodId)))));
            WriteCommanderPathFestivalShops(package);
            package.Message(FestivalGoodsSection, new WireWriter()
                    .Int(1, FestivalShopGoodId)
                    .Int(2, FestivalShopGoodRewardList)
                    .Message(3, new WireWriter().Message(1, new WireWriter().Int(1, LotteryResource).Int(2, FestivalShopGoodFood)))
                    .Int(4, FestivalShopGoodCategory)
                    .Message(FestivalRewardListGoodField, new WireWriter().Message(1, new LotteryPrize(0, 0, LotteryDiamond, FestivalShopGoodDiamonds).Reward())));
            WriteCommanderPathFestivalGoods(package);

            WireWriter lottery = new WireWriter().Int(1, EventsLotteryId).Int(2, LotteryResource).String(3, "lottery");
            for (int grade = 1; grade <= 10; grade++)
            {
                WireWriter byGrade = new WireWriter().Int(1, grade).Int(2, LotteryResourcesSpinPrice).Int(3, LotteryDiamondsSpinPrice);
                for (int i = 0; i < LotteryPrizes.Length; i++)
                {
                    byGrade.Message(4, new WireWriter().Int(1, LotteryPrizes[i].Id).Int(2, i + 1).Int(3, LotteryPrizes[i].MaxReceiveCount));
                }
                lottery.Message(4, byGrade);
            }
            package.Message(LotteriesSection, lottery);
            WritePortalSettings(package);
        }

        private class LotteryPrize
        {
            public readonly int Id;
            public readonly int MaxReceiveCount;
            public readonly int ResourceType;
            public readonly int Amount;

            public LotteryPrize(int id, int maxReceiveCount, int resourceType, int amount)
            {
                Id = id;
                MaxReceiveCount = maxReceiveCount;
                ResourceType = resourceType;
                Amount = amount;
            }

            public WireWriter Reward()
            {
                return new WireWriter()
                        .Int(1, LotteryRewardTypeResources)
                        .Message(LotteryResourcesRewardField, new WireWriter()
                                .Message(1, new WireWriter()
                                        .Message(1, new WireWriter().Int(1, ResourceType).Int(2, Amount))));
            }
        }

        private class LotteryState
        {
            public readonly int FestivalStart;
            public readonly Dictionary<int, int> GivenCounts = new Dictionary<int, int>();
            public int Spins;
            public LotteryPrize Pending;

            public LotteryState(int festivalStart)
            {
                FestivalStart = festivalStart;
            }

            public int Given(int prizeId)
            {
                int count;
                return GivenCounts.TryGetValue(prizeId, out count) ? count : 0;
            }
        }
    }
}
