// Stand-in for the game's server (not the real product): the shop's goods (an ads chest among them)
// and chests in the settings package, and the shop and chest requests, answered from each player's
// location state; the chests bought are kept in each player's storage.
using System.Collections.Generic;
using System.Linq;

namespace Server
{
    public partial class GameServer
    {
        // Settings sections (field numbers of the package)
        private const int ShopSection = 2;
        private const int DiamondsSection = 37;
        private const int RewardPacksSection = 38;
        private const int ChestsSection = 137;
        private const int ChestRewardInfoSection = 138;
        private const int PremiumAccountsSection = 66;
        // BaseRequest.Types.Type
        private const int RequestOpenChest = 27;
        private const int RequestBuyChest = 43;
        // BaseResponse.Types.Type
        private const int ResponseOpenChest = 227;
        // Extension fields
        private const int ShopGoodIdRequestField = 706;
        private const int OpenChestRequestField = 171;
        private const int OpenChestResponseField = 206;
        private const int ChestGoodField = 102;
        private const int DiamondGoodField = 103;
        private const int PremiumGoodField = 112;
        // ShopGood.Types.Type, CategoryType
        private const int ShopGoodChest = 2;
        private const int ShopGoodDiamond = 3;
        private const int ShopGoodPremium = 12;
        private const int ShopGoodAdsChest = 15;
        private const int AdsChestGoodField = 115;
        private const int CategoryChest = 4;
        private const int CategoryDiamond = 5;
        // The stand-in's shop: a wooden chest for gold that gives gold, and a diamond pack and a
        // premium account sold for real money (the store stand-in answers them unpaid).
        public const int ChestGoodId = 1;
        public const int DiamondGoodId = 2;
        public const int WoodenChestId = 1;
        public const int WoodenChestRewardPackId = 1;
        public const int WoodenChestPriceGold = 100;
        public const int WoodenChestRewardGold = 150;
        public const int WoodenChestMaybeDiamonds = 10;
        public const int DiamondPackId = 1;
        public const int DiamondPackDiamonds = 100;
        public const int PremiumGoodId = 3;
        public const int PremiumId = 1;
        public const int LivingRoomGoodId = 4;
        public const int LivingRoomPriceGold = 200;
        public const int AdsChestGoodId = 5;
        // ItemEntry type CHEST_ITEM and its ChestEntry extension (chest 1)
        private const int ChestItem = 1;
        private const int ChestItemField = 102;

        private readonly Dictionary<int, ChestState> _chests = new Dictionary<int, ChestState>();

        /// <summary>
        /// The shop (goods and categories), the chest with its reward pack, and the diamond pack.
        /// </summary>
        public static void WriteItemsSettings(WireWriter package)
        {
            package.Message(ShopSection, new WireWriter()
                    .Message(1, new WireWriter()
                            .Int(1, ChestGoodId)
                            .Int(2, ShopGoodChest)
                            .Message(3, ItemsResources(LocationGold, WoodenChestPriceGold))
                            .Int(4, CategoryChest)
                            .Message(ChestGoodField, new WireWriter().Int(1, WoodenChestId).String(2, "LID.Chest.Wooden")))
                    .Message(1, new WireWriter()
                            .Int(1, DiamondGoodId)
                            .Int(2, ShopGoodDiamond)
                            .Int(4, CategoryDiamond)
                            .Message(DiamondGoodField, new WireWriter().Int(1, DiamondPackId)))
                    .Message(1, new WireWriter()
                            .Int(1, PremiumGoodId)
                            .Int(2, ShopGoodPremium)
                            .Int(4, CategoryDiamond)
                            .Message(PremiumGoodField, new WireWriter()
                                    .Int(1, PremiumId)
                                    .Message(2, new WireWriter().Message(1, RealPrice(1.99f, "premium.week")))
                                    .Message(3, new WireWriter().Message(1, RealPrice(4.99f, "premium.month")))
                                    .String(4, "LID.Premium.Name")
                                    .String(5, "LID.Premium.Description")
                                    .String(6, "premium")))
                    // A living room to build (type ROOM_GOOD 1, RoomGood 101: room 1, grade 2, stack size 3),
                    // in the economy category 1.
                    .Message(1, new WireWriter()
                            .Int(1, LivingRoomGoodId)
                            .Int(2, 1)
                            .Message(3, ItemsResources(LocationGold, LivingRoomPriceGold))
                            .Int(4, 1)
                            .Message(101, new WireWriter().Int(1, SettingsFile.LivingRoomId).Int(2, 1).Int(3, 1)))
                    // The wooden chest for watching ads (ADS_CHEST_GOOD 15, AdsChestGood 115: chest 1,
                    // cooldown 2, ads to watch 3, placement 5); the ads stand-in never has an ad.
                    .Message(1, new WireWriter()
                            .Int(1, AdsChestGoodId)
                            .Int(2, ShopGoodAdsChest)
                            .Int(4, CategoryChest)
                            .Message(AdsChestGoodField, new WireWriter().Int(1, WoodenChestId).Int(2, 3600).Int(3, 3).String(5, "ads_chest")))
                    .Message(1, RandomUnitGood())
                    .Message(2, new WireWriter().Int(1, 1).String(2, "LID.Shop.Category.Economy"))
                    .Message(2, new WireWriter().Int(1, CategoryChest).String(2, "LID.Shop.Category.Chests"))

                    .Message(2, new WireWriter().Int(1, CategoryDiamond).String(2, "LID.Shop.Category.Diamonds")));
            // Sh.Settings.Chest: id 1, name 2, description 3, icon 5, reward pack 6, prefab 9.
            package.Message(ChestsSection, new WireWriter()
                    .Int(1, WoodenChestId)
                    .String(2, "LID.Chest.Wooden")
                    .String(3, "LID.Chest.Wooden.Description")
                    .String(5, "chestWooden")
                    .Int(6, WoodenChestRewardPackId)
                    .String(9, "Chest_Wooden_01"));
            // ReusableRewardPack: id 1, pack 2 (elements 1: reward 1, weight 6): the gold always
            // (no weight), diamonds maybe (weighted; the stand-in's opening gives the gold only).
            package.Message(RewardPacksSection, new WireWriter()
                    .Int(1, WoodenChestRewardPackId)
                    .Message(2, new WireWriter()
                            .Message(1, new WireWriter().Message(1, GoldReward(WoodenChestRewardGold)))
                            .Message(1, new WireWriter()
                                    .Message(1, new WireWriter().Int(1, RewardResources).Message(100, new WireWriter().Message(1, ItemsResources(LocationDiamond, WoodenChestMaybeDiamonds))))
                                    .Int(6, 1))));
            package.Message(RewardPacksSection, RandomUnitRewardPack());
            // ChestRewardInfo: chest 1, its drop chances 2 (VisualReward: reward 1, chance 2 in percent): the gold
            // always, the diamonds by their weight's share.
            package.Message(ChestRewardInfoSection, new WireWriter()
                    .Int(1, WoodenChestId)
                    .Message(2, new WireWriter().Message(1, GoldReward(WoodenChestRewardGold)).Float(2, 100f))
                    .Message(2, new WireWriter()
                            .Message(1, new WireWriter().Int(1, RewardResources).Message(100, new WireWriter().Message(1, ItemsResources(LocationDiamond, WoodenChestMaybeDiamonds))))
                            .Float(2, 50f)));
            // Sh.Settings.PremiumAccount: id 1 (no location features).
            package.Message(PremiumAccountsSection, new WireWriter().Int(1, PremiumId));
            // Sh.Settings.Diamond: id 1, name 2, icon 3, value 6, skus 7 (price 1, android 2, ios 3, steam 4).
            package.Message(DiamondsSection, new WireWriter()
                    .Int(1, DiamondPackId)
                    .String(2, "LID.Diamonds.Pack.Small")
                    .String(3, "diamondGrade1")
                    .Message(6, ItemsResources(LocationDiamond, DiamondPackDiamonds))
                    .Message(7, RealPrice(0.99f, "diamonds.small")));
        }

        /// <summary>
        /// The answers to a shop or chest request, or null when the request is none of them.
        /// </summary>
        private List<WireWriter> AnswerItems(Player player, int type, int number, WireMessage request)
        {
            PlayerLocation state = GetLocation(player);
            switch (type)
            {
                case RequestBuyChest:
                    WireMessage good = request.GetMessage(ShopGoodIdRequestField);
                    if (good == null || good.GetInt(1) != ChestGoodId)
                    {
                        return Fail(number, "no such chest good");
                    }
                    int gold;
                    state.Resources.TryGetValue(LocationGold, out gold);
                    if (gold < WoodenChestPriceGold)
                    {
                        return Fail(number, "not enough resources");
                    }
                    state.Add(LocationGold, -WoodenChestPriceGold);
                    StoreChest(player);
                    return new List<WireWriter> { Header(ResponseStatus, number) };
                case RequestOpenChest:
                    WireMessage chest = request.GetMessage(OpenChestRequestField);
                    if (chest == null || chest.GetInt(1) != WoodenChestId || GetChests(player).Count == 0)
                    {
                        return Fail(number, "no such chest");
                    }
                    GetChests(player).Count--;
                    state.Add(LocationGold, WoodenChestRewardGold);
                    return new List<WireWriter>
                    {
                        Header(ResponseOpenChest, number).Message(OpenChestResponseField, new WireWriter()
                                .Message(1, GoldReward(WoodenChestRewardGold))
                                .Int(2, WoodenChestId))
                    };
                default:
                    return null;
            }
        }

        /// <summary>
        /// The player's chests as a stored item of the location (field 4: id 1, index 2, count 3, item 4:
        /// id 1, type 2, ChestEntry 102), written beside the other stored items.
        /// </summary>
        private void AddChests(Player player, WireWriter location)
        {
            ChestState chests = GetChests(player);
            if (chests.Count > 0)
            {
                location.Message(4, new WireWriter()
                        .Int(1, chests.Index)
                        .Int(2, chests.Index)
                        .Int(3, chests.Count)
                        .Message(4, new WireWriter()
                                .Int(1, WoodenChestId)
                                .Int(2, ChestItem)
                                .Message(ChestItemField, new WireWriter().Int(1, WoodenChestId))));
            }
        }

        /// <summary>
        /// The index of a new stack in the player's storage, as the client gives it: one past the
        /// highest index of the stored items (gems, craft pieces, runes, chests, equipment).
        /// </summary>
        private int NextStoredIndex(Player player)
        {
            List<int> indexes = GetGemstones(player).Select(gem => gem.Index).Concat(GetStoredEquipment(player).Select(item => item.Index)).ToList();
            if (GetCraft(player).Pieces > 0)
            {
                indexes.Add(IronPiecesIndex);
            }
            if (GetStoredRunes(player) > 0)
            {
                indexes.Add(FireRuneIndex);
            }
            if (GetChests(player).Count > 0)
            {
                indexes.Add(GetChests(player).Index);
            }
            return indexes.DefaultIfEmpty(0).Max() + 1;
        }

        /// <summary>
        /// A wooden chest into the player's storage: on its stack, else a new stack.
        /// </summary>
        private void StoreChest(Player player)
        {
            ChestState chests = GetChests(player);
            if (chests.Count == 0)
            {
                chests.Index = NextStoredIndex(player);
            }
            chests.Count++;
        }

        private ChestState GetChests(Player player)
        {
            ChestState chests;
            if (!_chests.TryGetValue(player.GameId, out chests))
            {
                chests = new ChestState();
                _chests[player.GameId] = chests;
            }
            return chests;
        }

        private class ChestState
        {
            public int Index;
            public int Count;
        }

        /// <summary>
        /// Sh.Settings.RealPurchase: price in USD 1, the store skus 2-4 (one sku for every store).
        /// </summary>
        private static WireWriter RealPrice(float usd, string sku)
        {
            return new WireWriter().Float(1, usd).String(2, sku).String(3, sku).String(4, sku);
        }

        private static WireWriter GoldReward(int gold)
        {
            // Reward: type 1 (resources), ResourcesReward extension 100 holding Resources at field 1.
            return new WireWriter().Int(1, RewardResources).Message(100, new WireWriter().Message(1, ItemsResources(LocationGold, gold)));
        }

        private static WireWriter ItemsResources(int type, int value)
        {
            return new WireWriter().Message(1, new WireWriter().Int(1, type).Int(2, value));
        }
    }
}
