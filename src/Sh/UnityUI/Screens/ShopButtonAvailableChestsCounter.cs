/*
 * Keeps the shop button's badge equal to the number of available periodic chests plus the ads
 * chests marked new while an ad video is available. It subscribes to the normal shop's cooldown
 * events and to the ads-chest good's cooldown event on enable, and removes the same handlers on
 * disable. Every event just recounts everything from scratch.
 */
using UnityEngine;

namespace Sh.UnityUI.Screens
{
    public class ShopButtonAvailableChestsCounter : MonoBehaviour
    {
        [SerializeField]
        private MainScreenCounter _availableToOpenChestsCounter;

        private void OnEnable()
        {
            ShopManager.GetShop<NormalShop>().Events.OnCooldownChanged += UpdatePeriodicChestsCounter;
            ShopManager.GetShop<NormalShop>().Events.OnCooldownEnded += UpdatePeriodicChestsCounter;

            // Only the first AdsChest good is watched; it is cast to AdsChestGoodEntity to reach
            // its own cooldown event.
            IShopGoodEntity adsChestGood = ShopManager.GetShop<NormalShop>().GetFirstShopGood(item => item.GetShopGoodType() == ShopGoodContentType.AdsChest);
            if (adsChestGood != null)
            {
                (adsChestGood as AdsChestGoodEntity).OnCooldownChanged += UpdatePeriodicChestsCounter;
            }

            // Recounts right away so the badge is correct without waiting for an event; Start
            // recounts once more after every object has been enabled.
            UpdatePeriodicChestsCounter(null);
        }

        private void Start()
        {
            UpdatePeriodicChestsCounter(null);
        }

        private void OnDisable()
        {
            ShopManager.GetShop<NormalShop>().Events.OnCooldownChanged -= UpdatePeriodicChestsCounter;
            ShopManager.GetShop<NormalShop>().Events.OnCooldownEnded -= UpdatePeriodicChestsCounter;

            IShopGoodEntity adsChestGood = ShopManager.GetShop<NormalShop>().GetFirstShopGood(item => item.GetShopGoodType() == ShopGoodContentType.AdsChest);
            if (adsChestGood != null)
            {
                (adsChestGood as AdsChestGoodEntity).OnCooldownChanged -= UpdatePeriodicChestsCounter;
            }
        }

        private void UpdatePeriodicChestsCounter(IShopGoodEntity shopGood)
        {
            int count = ShopManager.GetShop<NormalShop>().PeriodicChests.GetAvailablePeriodicChestsCount();
            // Ads chests count only while an ad video is available. Example: 2 periodic chests
            // plus 1 new ads chest with a video ready gives a badge of 3, and without a video it
            // gives 2.
            int adsCount = !Ad.AdIronSourceVideoManager.Instance.IsAvailable() ? 0 : ShopManager.GetShop<NormalShop>().GetShopGoods(item => item.GetShopGoodType() == ShopGoodContentType.AdsChest && item.IsNewGood()).Count;
            _availableToOpenChestsCounter.SetCount(count + adsCount);
        }
    }
}
