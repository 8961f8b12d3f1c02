// Stand-in for the game's server (not the real product): the collection set of the commander path
// festival (one collection of two cards, harvested for a wooden chest) and its collectors pass (a
// festival shop good sold for real money), their settings, and the harvest and the pass's
// reservation requests, answered from the cards each player holds.
using System.Collections.Generic;

namespace Server
{
    public partial class GameServer
    {
        // FestivalContentType.COLLECTION, its festival content and state extensions, the harvest
        // request's extension
        private const int FestivalContentCollection = 9;
        private const int CollectionFestivalContentField = 104;
        private const int CollectionStateField = 106;
        private const int HarvestCollectionRequestField = 992;
        // RESERVE_REAL_PURCHASE_GOOD and its extension (good 1, sku 2)
        private const int RequestReserveRealPurchaseGood = 321;
        private const int ReserveRealPurchaseGoodRequestField = 120;
        // FestivalShopVisual.Types.Type COLLECTION, RewardListGoodView.Types.ViewType COLLECTORS_PASS,
        // Reward.Types.Type COLLECTORS_PASS_REWARD and its extension (collection set 1)
        private const int ShopVisualCollection = 3;
        private const int RewardListViewCollectorsPass = 3;
        private const int RewardTypeCollectorsPass = 22;
        private const int CollectorPassRewardField = 121;
        // Settings sections (field numbers of the package: DataHelperCollections reads tags 1178 and 1250)
        private const int CollectionSetsSection = 147;
        private const int CollectionCardsSection = 156;

        public const int CollectionSetId = 1;
        public const int CollectionId = 1;
        private static readonly int[] CollectionCards = { 1, 2 };
        // The collectors pass of the set: a good of the festival's collection shop, sold in the store.
        public const int CollectorsPassShopId = 3;
        public const int CollectorsPassGoodId = 9301;
        public const string CollectorsPassSku = "collectors.pass";

        private readonly Dictionary<int, CollectionsState> _collections = new Dictionary<int, CollectionsState>();

        /// <summary>
        /// A collection all of whose cards the player holds is harvested: one of each card is
        /// taken and the collection's chest stored (the client opens it itself).
        /// </summary>
        private WireWriter HarvestCollection(Player player, int number, WireMessage request)
        {
            CollectionsState state = CollectionsOf(player);
            if (request == null || request.GetInt(1) != CollectionId || !System.Array.TrueForAll(CollectionCards, card => state.Cards[card] > 0))
            {
                return Error(number, "collection can not be harvested");
            }

            foreach (int card in CollectionCards)
            {
                state.Cards[card]--;
            }
            state.Harvested++;
            StoreChest(player);
            return Header(ResponseStatus, number);
        }

        /// <summary>
        /// A store purchase of the collectors pass is reserved (the store then asks the player to pay);
        /// other goods are not this part's.
        /// </summary>
        private WireWriter ReserveCollectorsPass(int number, WireMessage request)
        {
            return request != null && request.GetInt(1) == CollectorsPassGoodId ? Header(ResponseStatus, number) : null;
        }

        /// <summary>
        /// The collection shop's state: its one good, on sale.
        /// </summary>
        private static WireWriter CollectorsPassShopState()
        {
            return new WireWriter().Int(1, FestivalContentShop).Message(FestivalShopContentStateField, new WireWriter()
                    .Int(1, CollectorsPassShopId)
                    .Int(2, 1)
                    .Int(5, CollectorsPassGoodId)
                    .Bool(7, true));
        }

        /// <summary>
        /// The pass's good: the pass of the set as its reward, a store price, the collectors pass view.
        /// </summary>
        private static WireWriter CollectorsPassGood()
        {
            return new WireWriter()
                    .Int(1, CollectorsPassGoodId)
                    .Int(2, FestivalShopGoodRewardList)
                    .Int(4, FestivalShopGoodCategory)
                    .Message(FestivalRewardListGoodField, new WireWriter()
                            .Message(1, new WireWriter().Int(1, RewardTypeCollectorsPass)
                                    .Message(CollectorPassRewardField, new WireWriter().Int(1, CollectionSetId)))
                            .Message(2, RealPrice(2.99f, CollectorsPassSku))
                            .Message(6, new WireWriter().Int(1, RewardListViewCollectorsPass)));
        }

        /// <summary>
        /// A new player holds one of each card.
        /// </summary>
        private CollectionsState CollectionsOf(Player player)
        {
            CollectionsState state;
            if (!_collections.TryGetValue(player.GameId, out state))
            {
                state = new CollectionsState();
                foreach (int card in CollectionCards)
                {
                    state.Cards[card] = 1;
                }
                _collections[player.GameId] = state;
            }

            return state;
        }

        /// <summary>
        /// The festival's collection content state (FestivalCollectionState: set 1, entry 2 with the
        /// collections' harvests 1, the global reward 2 and the held cards 5).
        /// </summary>
        private WireWriter CollectionContentState(Player player)
        {
            CollectionsState state = CollectionsOf(player);
            WireWriter entry = new WireWriter()
                    .Message(1, new WireWriter().Int(1, CollectionId).Int(2, state.Harvested))
                    .Message(2, new WireWriter());
            foreach (KeyValuePair<int, int> card in state.Cards)
            {
                entry.Message(5, new WireWriter().Int(1, card.Key).Int(2, card.Value));
            }

            return new WireWriter().Int(1, FestivalContentCollection).Message(CollectionStateField, new WireWriter()
                    .Int(1, CollectionSetId)
                    .Message(2, entry));
        }

        /// <summary>
        /// The festival's collection content (its set id in 104), for the festival's settings.
        /// </summary>
        private static WireWriter CollectionFestivalContent(int contentId)
        {
            return new WireWriter().Int(1, contentId).Int(2, FestivalContentCollection)
                    .Message(CollectionFestivalContentField, new WireWriter().Int(1, CollectionSetId));
        }

        /// <summary>
        /// Sh.Settings.CollectionSet: id 1, groups 6 (id 1, name 2, collections 3: id 1, cards 2,
        /// chest 3, name 4); Sh.Settings.CollectionCardSettings: id 1, name 2, icon 3.
        /// </summary>
        private static void WriteCollectionSettings(WireWriter package)
        {
            WireWriter collection = new WireWriter().Int(1, CollectionId);
            foreach (int card in CollectionCards)
            {
                collection.Int(2, card);
            }
            package.Message(CollectionSetsSection, new WireWriter()
                    .Int(1, CollectionSetId)
                    .Message(6, new WireWriter()
                            .Int(1, 1)
                            .String(2, "LID.Collections.Group.1")
                            .Message(3, collection.Int(3, WoodenChestId).String(4, "LID.Collections.Collection.1"))));
            foreach (int card in CollectionCards)
            {
                package.Message(CollectionCardsSection, new WireWriter().Int(1, card).String(2, "LID.Collections.Card." + card).String(3, "card_" + card));
            }
        }

        private class CollectionsState
        {
            public readonly SortedDictionary<int, int> Cards = new SortedDictionary<int, int>();
            public int Harvested;
        }
    }
}
