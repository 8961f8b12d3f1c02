/*
 * Holds four fixed shops in a static list shared by all instances, plus festival shops owned by
 * each instance, and forwards game-time updates to both. Building a manager calls
 * OnRecreateSession on every static shop and starts with no festival shops, so the shop objects
 * persist across managers while their session state is reset. Diamond purchases use a single
 * static slot. DiamondPurchaseStarted fills the slot, and DiamondPurchaseCompleted completes the
 * buyable only on success, then empties the slot. Both raise RefreshDiamonds so listeners can
 * redraw.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Sh.Settings;

namespace Sh
{
    public class ShopManager : ITimeDependentBehaviour
    {
        public static readonly Shop.NewShopGoods NewGoods = new Shop.NewShopGoods();
        public static readonly Shop.DiamondPrices DiamondPrices = new Shop.DiamondPrices();
        /// <summary>
        /// Static, so every ShopManager instance and every GetShop call sees these same four
        /// objects.
        /// </summary>
        private static readonly List<IShop> Shops = new List<IShop>
        {
            new NormalShop(),
            new PortalShop(),
            new TourneyShop(),
            new CrusadeShop(),
        };

        /// <summary>
        /// At most one pending diamond purchase; non-null is what DiamondPurchaseInProgress
        /// reports.
        /// </summary>
        private static IBuyable _buyable;
        
        /// <summary>
        /// Per instance, so festival shops created by an earlier manager are not carried into a new
        /// one.
        /// </summary>
        private readonly List<IFestivalShop> _festivalShops;
        
        public ShopManager()
        {
            foreach (IShop shop in Shops)
            {
                shop.OnRecreateSession();
            }
            _festivalShops = new List<IFestivalShop>();
        }

        public static bool DiamondPurchaseInProgress { get { return _buyable != null; } }
        public static event Action RefreshDiamonds;
        public static event Action<IShopGoodEntity> OnShopGoodPurchaseComplete;
        public static T GetShop<T>() where T : IShop
        {
            foreach (IShop shop in Shops)
            {
                Type shopType = shop.GetType();
                // Exact runtime-type equality, not assignability: asking for an interface or base
                // type finds nothing and throws below.
                if (shopType == typeof(T))
                    return (T)shop;
            }

            // Thrown for any T other than the four concrete shop classes in the list.
            throw new Exception("ShopManager.GetShop Unknown shop: " + typeof(T));
        }
        
        public static bool IsDiamondPricesSet()
        {
            return !DiamondPrices.Empty;
        }
        
        public static void SetDiamondPrices(IEnumerable<ProductsDidFinishedInfo> products)
        {
            DiamondPrices.SetPrices(products);
            // The event is null when nothing has subscribed, so it is checked before raising.
            if (RefreshDiamonds != null)
                RefreshDiamonds();
        }

        public static void DiamondPurchaseStarted(IBuyable buyable)
        {
            Sh.Utils.Log.Logger.LogFormat("ShopManager.DiamondPurchaseStarted {0}", buyable);
            // A second start before completion is only logged; the earlier buyable is overwritten
            // and never completed.
            if (_buyable != null)
                Sh.Utils.Log.Logger.Error("ShopManager.DiamondPurchaseStarted: _buyable != null");
            _buyable = buyable;
            
            if (RefreshDiamonds != null)
                RefreshDiamonds();
        }

        public static void DiamondPurchaseCompleted(bool success)
        {
            Sh.Utils.Log.Logger.LogFormat("ShopManager.DiamondPurchaseCompleted {0}", success);
            // If the purchase failed, or nothing was started, CompletePurchase is skipped, but the
            // slot is cleared either way.
            if (success && _buyable != null)
                _buyable.CompletePurchase();
            
            _buyable = null;
            
            if (RefreshDiamonds != null)
                RefreshDiamonds();
        }
        
        public static void ShopGoodPurchaseComplete(IShopGoodEntity shopGood)
        {
            if (OnShopGoodPurchaseComplete != null)
                OnShopGoodPurchaseComplete(shopGood);
        }

        #region ITimeDependentBehaviour

        public void UpdateGameTime()
        {
            // Static shops are updated first, then this instance's festival shops, in list order.
            for (int index = 0; index < Shops.Count; index++)
            {
                IShop shop = Shops[index];
                shop.UpdateGameTime();
            }
            for (int index = 0; index < _festivalShops.Count; index++)
            {
                IFestivalShop shop = _festivalShops[index];
                shop.UpdateGameTime();
            }
        }

        #endregion
        
        [CanBeNull]
        public IFestivalShop GetExistingFestivalShop(int id)
        {
            // Linear scan that returns the first shop with a matching Id, or null.
            for (int i = 0; i < _festivalShops.Count; i++)
            {
                IFestivalShop festivalShop = _festivalShops[i];
                if (festivalShop.Id == id)
                    return festivalShop;
            }
        
            return null;
        }
        
        public IFestivalShop GetOrCreateFestivalShop(int id)
        {
            IFestivalShop shop = GetExistingFestivalShop(id);
            if (shop != null)
                return shop;
        
            FestivalShop festivalShop = new FestivalShop(id);
            // Stored so later calls with the same id return this shop instead of creating another.
            _festivalShops.Add(festivalShop);
            return festivalShop;
        }

        public TimeDependentType GetTimeDependentType()
        {
            return TimeDependentType.SessionBehaviour;
        }
        
        public int GetTimeDependentId()
        {
            return 11;
        }
    }
}
