/*
 * Holds the main shop's catalogue: goods read from settings data plus dynamic goods added and
 * removed at run time. It also picks the purchase strategy for each kind of buy. Category listings
 * merge both sources and drop hidden goods. They are then ordered by a comparer that ranks by
 * category, novelty, affordability, room throne level and finally a stored rank. Adding or
 * removing a dynamic good also updates ShopManager.NewGoods and raises DynamicGoodsChanged. The
 * comparer reads live state such as CanBuy and the throne room grade, so each listing reflects the
 * state at the moment it is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction.Commands;
using Sh.Utils.Log;

namespace Sh
{
    public class NormalShop : BaseShop
    {
        /// <summary>
        /// Static, so subscribers hear changes from any NormalShop instance; it is raised only
        /// after a dynamic good was actually added or removed.
        /// </summary>
        public static event Action DynamicGoodsChanged;
        /// <summary>
        /// Goods added at run time. GetShopGoods and its predicate overloads do not see them, but
        /// GetAllVisibleGoods and category listings merge them in.
        /// </summary>
        private readonly List<IShopGoodEntity> _dynamicGoods = new List<IShopGoodEntity>();

        public override List<IShopGoodEntity> GetShopGoods()
        {
            return DataHelper.Shop.GetAllGoods();
        }

        public override void InternalPurchaseCompleted(IShopGoodEntity shopGood)
        {
            ShopManager.NewGoods.Purchased(shopGood);
        }

        public override IPurchaseStrategy CreateSimpleStrategy()
        {
            return NormalPurchaseStrategy.Instance;
        }

        public override IPurchaseStrategy CreateRoomStrategy()
        {
            return RoomPurchaseStrategy.Instance;
        }

        public override IPurchaseStrategy CreateAutoClickerStrategy()
        {
            return AutoClickerPurchaseStrategy.Instance;
        }
        
        public override IPurchaseStrategy CreateRelativeResourceStrategy()
        {
            return RelativeResourcePurchaseStrategy.Instance;
        }
        
        public override IPurchaseStrategy CreatePremiumStrategy()
        {
            return PremiumPurchaseStrategy.Instance;
        }

        public IList<IShopGoodEntity> GetSortedGoodsFromCategory(Sh.Settings.CategoryType category)
        {
            // Keeps only the goods, in the order decided by SortShopGoods.
            return GetSortedGoodsFromCategoryInner(category)
                .Select((shopGoodWithOrder, i) => shopGoodWithOrder.ShopGood)
                .ToList();
        }

        public List<IShopGoodEntity> GetShopGoods(Func<IShopGoodEntity, bool> predicate)
        {
            // Searches settings goods only, so dynamic goods are never matched here.
            return GetShopGoods().Where(predicate).ToList();
        }

        /// <summary>
        /// Null when no good matches.
        /// </summary>
        public IShopGoodEntity GetFirstShopGood(Func<IShopGoodEntity, bool> predicate)
        {
            return GetShopGoods().FirstOrDefault(predicate);
        }

        public IList<IShopGoodEntity> GetAllVisibleGoods()
        {
            // Settings goods come first in data order, followed by visible dynamic goods in the
            // order they were added; no sorting is applied.
            var goods = DataHelper.Shop.GetGoods(good => good.IsVisibleGood()).ToList();
            goods.AddRange(_dynamicGoods.Where(good => good.IsVisibleGood()));
            return goods;
        }

        /// <summary>
        /// Pairs a good with its tie-break rank: visible settings goods get 1, 2, 3 and so on, and
        /// dynamic goods get -1, -2, -3.
        /// </summary>
        private struct ShopGoodWithSortOrder {
            public IShopGoodEntity ShopGood;
            public int SortOrder;
        };
        
        private IList<ShopGoodWithSortOrder> GetSortedGoodsFromCategoryInner(Sh.Settings.CategoryType category)
        {
            var goodsWithOrder = new List<ShopGoodWithSortOrder>();

            int sortOrder = 0;
            var goodsFromSettings = DataHelper.Shop.GetInCategory(category);
            foreach (IShopGoodEntity shopGood in goodsFromSettings)
            {
                // Outside the normal location, only goods in DIAMOND_CATEGORY that are also
                // DiamondGoodEntity instances are listed.
                if (Game.IsNotOurNormalLocation() && (shopGood.GetCategory() != Sh.Settings.CategoryType.DIAMOND_CATEGORY || !(shopGood is DiamondGoodEntity)))
                    continue;

                if (!shopGood.IsVisibleGood())
                    continue;
                
                // Counted only for goods that pass the filters, so listed settings goods get
                // consecutive ranks starting at 1.
                ++sortOrder;
                goodsWithOrder.Add(new ShopGoodWithSortOrder()
                {
                    ShopGood = shopGood,
                    SortOrder = sortOrder
                });
            }

            // Negative ranks make dynamic goods win the final tie-break against settings goods.
            // Each later dynamic good gets a smaller number, so the most recently added comes
            // first: ranks -1 and -2 give -1 - (-2) = 1, which puts the -2 good ahead.
            sortOrder = -1;
            foreach (IShopGoodEntity newGood in _dynamicGoods)
            {
                // Dynamic goods are all skipped outside the normal location.
                if (Game.IsNotOurNormalLocation())
                    continue;

                // Dynamic goods are checked for the category here, since the list holds goods of
                // every category.
                if (!newGood.IsInCategory(category))
                {
                    continue;
                }
                
                if (!newGood.IsVisibleGood())
                    continue;

                goodsWithOrder.Add(new ShopGoodWithSortOrder()
                {
                    ShopGood = newGood,
                    SortOrder = sortOrder
                });
                --sortOrder;
            }

            // List.Sort is not stable, but every entry has a distinct rank, so the final
            // comparison never returns 0 for two different entries.
            goodsWithOrder.Sort(SortShopGoods);

            return goodsWithOrder;
        }

        /// <summary>
        /// Returns a negative number to place good1 first. ALL_CATEGORIES goods come first. Then,
        /// unless good1 is a chest, new goods come before old ones and buyable goods before
        /// unbuyable ones. After that, rooms are ordered by throne level, and finally by rank.
        /// </summary>
        private static int SortShopGoods(ShopGoodWithSortOrder good1, ShopGoodWithSortOrder good2)
        {
            bool isGood1AllShopGood = good1.ShopGood.GetCategory() == Sh.Settings.CategoryType.ALL_CATEGORIES;
            bool isGood2AllShopGood = good2.ShopGood.GetCategory() == Sh.Settings.CategoryType.ALL_CATEGORIES;

            if (isGood1AllShopGood != isGood2AllShopGood)
            {
                return isGood1AllShopGood ? -1 : 1;
            }

            // The novelty and affordability tests are skipped when good1 is in CHEST_CATEGORY.
            if (good1.ShopGood.GetCategory() != Sh.Settings.CategoryType.CHEST_CATEGORY)
            {
                bool isGood1New = ShopManager.NewGoods.IsNewGood(good1.ShopGood);
                bool isGood2New = ShopManager.NewGoods.IsNewGood(good2.ShopGood);

                if (isGood1New != isGood2New)
                {
                    return isGood1New ? -1 : 1;
                }

                bool good1CanBuy = good1.ShopGood.CanBuy();
                bool good2CanBuy = good2.ShopGood.CanBuy();
                if (good1CanBuy != good2CanBuy)
                {
                    return  good1CanBuy ? -1 : 1;
                }
            }

            int sortByRoomCountLimit = GetSortByRoomCountLimit(good1.ShopGood, good2.ShopGood);
            if (sortByRoomCountLimit != 0)
                return sortByRoomCountLimit;
            
            // Ranks are bounded by the list sizes, so the subtraction cannot overflow. A settings
            // rank of 1 against a dynamic rank of -1 gives 2, which puts the dynamic good first.
            return good1.SortOrder - good2.SortOrder;
        }

        /// <summary>
        /// Returns 0 unless both goods are rooms. Otherwise the room with the lower first allowed
        /// throne level goes first: levels 3 and 5 give -1 when good1 is at 3. Room-type goods are
        /// cast to RoomGoodEntity without a check.
        /// </summary>
        private static int GetSortByRoomCountLimit(IShopGoodEntity good1, IShopGoodEntity good2)
        {
            if (good1.GetShopGoodType() !=  ShopGoodContentType.Room)
                return 0;
            
            if (good2.GetShopGoodType() !=  ShopGoodContentType.Room)
                return 0;
            
            int roomId1 = ((RoomGoodEntity)good1).GetRoomId();
            int roomId2 = ((RoomGoodEntity)good2).GetRoomId();
            
            int effectiveThroneLevel1 = GetFirstAllowedThroneLevel(roomId1);
            int effectiveThroneLevel2 = GetFirstAllowedThroneLevel(roomId2);
            
            if (effectiveThroneLevel2 == effectiveThroneLevel1)
                return 0;

            if (effectiveThroneLevel2 > effectiveThroneLevel1)
                return -1;
            
            return 1;
        }
        
        /// <summary>
        /// Looks up the count the settings give for this room at the current throne grade, then
        /// asks for the first throne level valid for that count plus one.
        /// </summary>
        private static int GetFirstAllowedThroneLevel(int roomId)
        {
            var throneGrade = Game.Instance.Location.Rooms.GetThroneRoomGrade(); 
            int countForArticle = Sh.Rooms.ThroneRoomSettings.GetCountForArticle(roomId, throneGrade);
            return Sh.Rooms.ThroneRoomSettings.GetFirstValidThroneLevelForRoom(roomId, countForArticle + 1);
        }
        
        public void AddDynamicShopGood(IShopGoodEntity newGood)
        {
            // A duplicate is logged and ignored, so no event is raised and NewGoods is not
            // touched.
            if (_dynamicGoods.Contains(newGood))
            {
                Logger.Error("ShopManager.Add already contains good");
                return;
            }

            _dynamicGoods.Add(newGood);

            // Goods in ALL_CATEGORIES are not registered with NewGoods.
            if (newGood.GetCategory() != Settings.CategoryType.ALL_CATEGORIES)
            {
                ShopManager.NewGoods.Add(newGood);
            }

            DynamicGoodsChanged?.Invoke();
        }

        public void RemoveDynamicShopGood(IShopGoodEntity good)
        {
            // Removing a good that is not in the list is logged and ignored.
            if (!_dynamicGoods.Contains(good))
            {
                Logger.Error("ShopManager.Remove does not contain good");
                return;
            }

            _dynamicGoods.Remove(good);
            // Called for every removed good, whether or not AddDynamicShopGood registered it as
            // new.
            ShopManager.NewGoods.Remove(good);

            DynamicGoodsChanged?.Invoke();
        }
    }
}
