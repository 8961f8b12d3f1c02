/*
 * Finds shop goods by id with a binary search over lists kept in ascending id order. SortGoods
 * puts a list in that order with ShopGoodComparerById, and SelectById and HasShopGood search with
 * the same comparer, so a list must be sorted by SortGoods first. SelectById needs an
 * IShopGoodEntity to search for. It reuses one static FakeShopGoodForSearchById and sets its id
 * before each search.
 */
using System;
using System.Collections.Generic;
using Sh.Utils.Log;

namespace Sh.Data
{
    public static class ShopGoodsHelper
    {
        /// <summary>
        /// One instance is shared by every SelectById call, and each call overwrites its id before
        /// searching.
        /// </summary>
        private static readonly FakeShopGoodForSearchById _fakeShopGood = new FakeShopGoodForSearchById();
        private static readonly ShopGoodComparerById _comparerById = new ShopGoodComparerById();

        public static IShopGoodEntity SelectById(List<IShopGoodEntity> sortedGoods, int goodId)
        {
            _fakeShopGood.SetId(goodId);
            // BinarySearch returns a negative index when no good has the id. When several goods
            // share an id, it may return any of them.
            int index = sortedGoods.BinarySearch(_fakeShopGood, _comparerById);
            if (index < 0) {
                Logger.Error("ShopGoodsHelper.SelectById wrong shopGoodId: " + goodId);
                return null;
            }
            return sortedGoods[index];
        }

        public static void SortGoods(List<IShopGoodEntity> list)
        {
            list.Sort(_comparerById);
        }

        /// <summary>
        /// Matches by id only, so a different object with the same id counts as present.
        /// </summary>
        public static bool HasShopGood(List<IShopGoodEntity> list, IShopGoodEntity shopGoodEntity)
        {
            return list.BinarySearch(shopGoodEntity, _comparerById) >= 0;
        }
    }

    public class ShopGoodComparerById : IComparer<IShopGoodEntity>
    {
        /// <summary>
        /// Ids are compared by subtraction: ids 3 and 7 give -4, so 3 sorts first. If either
        /// argument is null, the result is -1 whichever side the null is on.
        /// </summary>
        public int Compare(IShopGoodEntity x, IShopGoodEntity y)
        {
            if (x != null && y != null) {
                return x.GetId().AsInt() - y.GetId().AsInt();
            }
            return -1;
        }
    }

    /// <summary>
    /// Search key for SelectById. Only GetId and SetId carry data; every other member returns null,
    /// false, zero, a default or Unknown, or does nothing.
    /// </summary>
    public class FakeShopGoodForSearchById : IShopGoodEntity
    {
        /// <summary>
        /// The id is 0 until SetId is called.
        /// </summary>
        private ShopGoodId _shopGoodId = new DefaultShopGoodId(0);

        public void SetId(int id)
        {
            this._shopGoodId = new DefaultShopGoodId(id);
        }

        public ShopGoodId GetId()
        {
            return _shopGoodId;
        }

        public IShop GetShop()
        {
            return null;
        }

        public void TryPurchase()
        {
        }

        public UnityUI.IPurchaseInfoDialog TryPurchaseWithResult()
        {
            return null;
        }

        public bool HasInfoButton()
        {
            return false;
        }

        public bool HasOwnInfoButtonHandler()
        {
            return false;
        }

        public void HandleInfoButton()
        {
        }

        public Settings.CategoryType GetCategory()
        {
            return default(Settings.CategoryType);
        }

        public bool IsInCategory(Settings.CategoryType categoryType)
        {
            return false;
        }

        public ShopGoodContentType GetShopGoodType()
        {
            return ShopGoodContentType.Unknown;
        }

        public string GetTutorialShopGoodObjectName()
        {
            return null;
        }

        public bool HasMarkAsNewSeconds()
        {
            return false;
        }

        public int GetMarkAsNewSeconds()
        {
            return 0;
        }

        public ResourcesCollection GetPrice()
        {
            return null;
        }

        public RealPurchase GetRealPurchase()
        {
            return null;
        }

        public int GetCount()
        {
            return 0;
        }

        public bool IsVisibleGood()
        {
            return false;
        }

        public bool CanBuy()
        {
            return false;
        }

        public bool PurchaseExpired()
        {
            return false;
        }

        public bool IsBestChoice()
        {
            return false;
        }

        public bool IsNewGood()
        {
            return false;
        }

        public int GetGroupId()
        {
            return 0;
        }

        public Settings.Rarity? GetFakeRarity()
        {
            return null;
        }

        public bool ContainsResources(Settings.ResourceType resourceType)
        {
            return false;
        }

        public bool PriceContainsOnlyDiamonds()
        {
            return false;
        }

        public bool CheckForHasEnoughResourcesAndShowDialog(Action onSuccess)
        {
            return false;
        }

        public bool CheckForHasEnoughResourcesAndShowDialogIfDiamonds(Action onSuccess)
        {
            return false;
        }

        public void PreparePortalPriceView(UnityUI.Portal.PortalShopGoodPriceView priceView)
        {
        }

        public bool LockedForSale()
        {
            return false;
        }

        public string GetLocalizedDiscount()
        {
            return null;
        }
    }
}
