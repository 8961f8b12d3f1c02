// Stand-in for the game's server (not the real product): the commander path festival (a path of
// two slots bought for gold in turn, each giving diamonds, the path's shop, and a collection set), its settings,
// its contents' states and its slot and shop purchases, answered from the slots each player bought.
using System.Collections.Generic;

namespace Server
{
    public partial class GameServer
    {
        // BaseRequest.Types.Type, BaseResponse.Types.Type and their extension fields
        private const int RequestUnlockCommanderPathSlot = 335;
        private const int ResponseCommanderPathUnlockResult = 193;
        private const int UnlockCommanderPathSlotRequestField = 148;
        private const int CommanderPathUnlockResponseField = 147;
        // GET_FESTIVAL_CONTENT_STATE_BY_TYPE, FESTIVAL_CONTENT_NOTIFICATION and FESTIVAL_CONTENT_REWARD
        // with their extensions (FestivalContentStateRequest, FestivalContentStateByTypeResponse, RewardListResponse)
        private const int RequestFestivalContentState = 337;
        private const int ResponseFestivalContentNotification = 204;
        private const int ResponseFestivalContentReward = 205;
        private const int FestivalContentStateRequestField = 953;
        private const int FestivalContentStateResponseField = 945;
        private const int RewardListResponseField = 172;
        // FestivalShopVisual.Types.Type COMMANDER_PATH
        private const int ShopVisualCommanderPath = 2;
        // Settings section (field number of the package: DataHelper reads tag 1170), the
        // FestivalContentType values and the commander path's festival content and state extension
        private const int CommanderPathsSection = 146;
        private const int PathFestivalContentCommanderPath = 6;
        private const int PathFestivalContentCurrencyDrop = 2;
        private const int CommanderPathContentField = 105;
        private const int PathGold = 3;

        // The festival runs a week from the player's registration; the currency drop stops an hour
        // before its end.
        public const int CommanderPathFestivalId = 11;
        public const int CommanderPathId = 1;
        private const int CommanderPathSeconds = 7 * 24 * 3600;
        // Slot id to its gold price, diamonds and the slot that must be bought first (0: none).
        private static readonly Dictionary<int, int[]> CommanderPathSlots = new Dictionary<int, int[]>
        {
            { 1, new[] { 100, 5, 0 } },
            { 2, new[] { 200, 15, 1 } },
        };
        // The path's shop: one good, diamonds for gold, on sale once every slot is bought.
        public const int CommanderPathShopId = 2;
        public const int CommanderPathShopGoodId = 9201;
        public const int CommanderPathShopGoodGold = 50;
        public const int CommanderPathShopGoodDiamonds = 20;

        private readonly Dictionary<int, HashSet<int>> _commanderPathSlots = new Dictionary<int, HashSet<int>>();

        /// <summary>
        /// A slot open to buy (its parent bought) and paid in gold gives its diamonds.
        /// </summary>
        private WireWriter UnlockCommanderPathSlot(Player player, int number, WireMessage request)
        {
            int slot = request != null ? (int) request.GetInt(2) : 0;
            HashSet<int> bought = CommanderPathSlotsOf(player);
            int[] settings;
            int gold;
            GetLocation(player).Resources.TryGetValue(PathGold, out gold);
            if (!CommanderPathSlots.TryGetValue(slot, out settings) || bought.Contains(slot)
                || (settings[2] != 0 && !bought.Contains(settings[2])) || gold < settings[0])
            {
                return Error(number, "commander path slot " + slot + " can not be bought");
            }

            bought.Add(slot);
            GetLocation(player).Add(PathGold, -settings[0]);
            GetLocation(player).Add(ResourceDiamond, settings[1]);
            return Header(ResponseCommanderPathUnlockResult, number).Message(CommanderPathUnlockResponseField, new WireWriter()
                    .Int(1, CommanderPathId)
                    .Int(2, slot)
                    .Message(3, DiamondsReward(settings[1])));
        }

        /// <summary>
        /// The path's shop good, on sale once every slot is bought and paid in gold, gives its
        /// diamonds (as a festival content's reward list).
        /// </summary>
        private WireWriter BuyCommanderPathShopGood(Player player, int number)
        {
            int gold;
            GetLocation(player).Resources.TryGetValue(PathGold, out gold);
            if (CommanderPathSlotsOf(player).Count < CommanderPathSlots.Count || gold < CommanderPathShopGoodGold)
            {
                return Error(number, "commander path shop good can not be bought");
            }

            GetLocation(player).Add(PathGold, -CommanderPathShopGoodGold);
            GetLocation(player).Add(ResourceDiamond, CommanderPathShopGoodDiamonds);
            return Header(ResponseFestivalContentReward, number).Message(RewardListResponseField, new WireWriter()
                    .Message(1, DiamondsReward(CommanderPathShopGoodDiamonds)));
        }

        /// <summary>
        /// The state of the commander path festival's contents of the asked type (the festival 1,
        /// the states 2).
        /// </summary>
        private WireWriter CommanderPathFestivalContentState(Player player, int number, WireMessage request)
        {
            if (request == null || request.GetInt(1) != CommanderPathFestivalId)
            {
                return Error(number, "no content state of that festival");
            }

            int type = (int) request.GetInt(2);
            WireWriter states = new WireWriter().Int(1, CommanderPathFestivalId);
            if (type == PathFestivalContentCommanderPath)
            {
                states.Message(2, CommanderPathContentState(player));
            }
            else if (type == FestivalContentShop)
            {
                states.Message(2, CommanderPathShopState(player)).Message(2, CollectorsPassShopState());
            }
            else if (type == FestivalContentCollection)
            {
                states.Message(2, CollectionContentState(player));
            }
            return Header(ResponseFestivalContentNotification, number).Message(FestivalContentStateResponseField, states);
        }

        /// <summary>
        /// The path shop's state (FestivalShopContentState: shop 1, group 2, goods 5, on sale 7).
        /// </summary>
        private WireWriter CommanderPathShopState(Player player)
        {
            return new WireWriter().Int(1, FestivalContentShop).Message(FestivalShopContentStateField, new WireWriter()
                    .Int(1, CommanderPathShopId)
                    .Int(2, 1)
                    .Int(5, CommanderPathShopGoodId)
                    .Bool(7, CommanderPathSlotsOf(player).Count == CommanderPathSlots.Count));
        }

        private HashSet<int> CommanderPathSlotsOf(Player player)
        {
            HashSet<int> bought;
            if (!_commanderPathSlots.TryGetValue(player.GameId, out bought))
            {
                bought = new HashSet<int>();
                _commanderPathSlots[player.GameId] = bought;
            }

            return bought;
        }

        /// <summary>
        /// The festival's entry in the festivals state (id 1, content states 2, start 3, end 4): the
        /// path's state, the collection's and the two shops'.
        /// </summary>
        private WireWriter CommanderPathFestival(Player player)
        {
            return new WireWriter()
                    .Int(1, CommanderPathFestivalId)
                    .Message(2, CommanderPathContentState(player))
                    .Message(2, CollectionContentState(player))
                    .Message(2, CommanderPathShopState(player))
                    .Message(2, CollectorsPassShopState())
                    .Int(3, player.RegistrationTime)
                    .Int(4, player.RegistrationTime + CommanderPathSeconds);
        }

        /// <summary>
        /// The path's state (FestivalCommanderPathState: path 1, bought slots 2 with their rewards).
        /// </summary>
        private WireWriter CommanderPathContentState(Player player)
        {
            WireWriter state = new WireWriter().Int(1, CommanderPathId);
            foreach (int slot in CommanderPathSlotsOf(player))
            {
                state.Message(2, new WireWriter().Int(1, slot).Message(2, DiamondsReward(CommanderPathSlots[slot][1])));
            }

            return new WireWriter().Int(1, PathFestivalContentCommanderPath).Message(CommanderPathContentField, state);
        }

        /// <summary>
        /// Sh.Settings.Festival: id 1, contents 3 (id 1, type 2, switch off before the end 3, the
        /// path's id in 105; the collection; the two shops' ids in 100). The festivals section is one
        /// run: the events part writes it.
        /// </summary>
        private static WireWriter CommanderPathFestivalSettings()
        {
            return new WireWriter()
                    .Int(1, CommanderPathFestivalId)
                    .Message(3, new WireWriter().Int(1, 1).Int(2, PathFestivalContentCommanderPath)
                            .Message(CommanderPathContentField, new WireWriter().Int(1, CommanderPathId)))
                    .Message(3, new WireWriter().Int(1, 2).Int(2, PathFestivalContentCurrencyDrop).Int(3, 3600))
                    .Message(3, CollectionFestivalContent(3))
                    .Message(3, new WireWriter().Int(1, 4).Int(2, FestivalContentShop)
                            .Message(ShopFestivalContentField, new WireWriter().Int(1, CommanderPathShopId)))
                    .Message(3, new WireWriter().Int(1, 5).Int(2, FestivalContentShop)
                            .Message(ShopFestivalContentField, new WireWriter().Int(1, CollectorsPassShopId)));
        }

        /// <summary>
        /// The path's shop and the collectors pass shop (Sh.Settings.FestivalShop: id 1, visual 2
        /// (type 1), groups 3 (id 1, categories 5: name 1, goods 2)), in the events part's run of the section.
        /// </summary>
        public static void WriteCommanderPathFestivalShops(WireWriter package)
        {
            foreach (int[] shop in new[] { new[] { CommanderPathShopId, ShopVisualCommanderPath, CommanderPathShopGoodId },
                                           new[] { CollectorsPassShopId, ShopVisualCollection, CollectorsPassGoodId } })
            {
                package.Message(FestivalShopsSection, new WireWriter()
                        .Int(1, shop[0])
                        .Message(2, new WireWriter().Int(1, shop[1]))
                        .Message(3, new WireWriter()
                                .Int(1, 1)
                                .Message(5, new WireWriter()
                                        .String(1, "LID.Festival.Shop.Category.Main")
                                        .Message(2, new WireWriter().Int(1, shop[2])))));
            }
        }

        /// <summary>
        /// The two shops' goods (ShopGood: id 1, type 2, price 3, category 4, RewardListGood 116:
        /// rewards 1, store price 2, view 6), in the events part's run of the section.
        /// </summary>
        public static void WriteCommanderPathFestivalGoods(WireWriter package)
        {
            package.Message(FestivalGoodsSection, new WireWriter()
                    .Int(1, CommanderPathShopGoodId)
                    .Int(2, FestivalShopGoodRewardList)
                    .Message(3, new WireWriter().Message(1, new WireWriter().Int(1, PathGold).Int(2, CommanderPathShopGoodGold)))
                    .Int(4, FestivalShopGoodCategory)
                    .Message(FestivalRewardListGoodField, new WireWriter().Message(1, DiamondsReward(CommanderPathShopGoodDiamonds))));
            package.Message(FestivalGoodsSection, CollectorsPassGood());
        }

        /// <summary>
        /// Sh.Settings.CommanderPathSettings: id 1, nodes 2 (id 1, unlocked by 2), contents by
        /// throne level 3 (level 1, contents 2: node 1, reward 5, price 6), title 5, event resource 9.
        /// </summary>
        private static void WriteCommanderPathSettings(WireWriter package)
        {
            WireWriter path = new WireWriter().Int(1, CommanderPathId);
            foreach (KeyValuePair<int, int[]> slot in CommanderPathSlots)
            {
                WireWriter node = new WireWriter().Int(1, slot.Key);
                path.Message(2, slot.Value[2] != 0 ? node.Int(2, slot.Value[2]) : node);
            }
            for (int level = 1; level <= 3; level++)
            {
                WireWriter contents = new WireWriter().Int(1, level);
                foreach (KeyValuePair<int, int[]> slot in CommanderPathSlots)
                {
                    contents.Message(2, new WireWriter()
                            .Int(1, slot.Key)
                            .Message(5, new WireWriter().Message(1, DiamondsReward(slot.Value[1])))
                            .Message(6, new WireWriter().Message(1, new WireWriter().Int(1, PathGold).Int(2, slot.Value[0]))));
                }
                path.Message(3, contents);
            }
            package.Message(CommanderPathsSection, path.String(5, "LID.CommanderPath.Title").Int(9, PathGold));
        }
    }
}
