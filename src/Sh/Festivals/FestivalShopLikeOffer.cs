using System.Linq;
using Sh.Offers;
using Sh.Settings;
using Sh.Shop.ShopGoods;
using Sh.UnityUI.Offer;

namespace Sh.Festivals
{
    /// <summary>
    /// A festival shop whose visual is LIKE_OFFER, shown among the offers until the festival ends:
    /// its page carries the shop's title and end time.
    /// </summary>
    public class FestivalShopLikeOffer : IOfferPageContent
    {
        private readonly IFestivalShop _shop;
        private readonly int _endTime;

        public FestivalShopLikeOffer(IFestivalShop shop, int endTime)
        {
            _shop = shop;
            _endTime = endTime;
        }

        public bool CanShowInDialog()
        {
            return !_shop.LockedForSale() && !_shop.IsExpired();
        }

        public bool IsDeadByCustomLogic()
        {
            return _shop.IsExpired();
        }

        public bool IsDeadByTime(int additionalMaxTimeToLive)
        {
            return _endTime + additionalMaxTimeToLive <= GameTime.ServerTime;
        }

        public bool IsOneShot()
        {
            return false;
        }

        public int GetDeadTime()
        {
            return _endTime;
        }

        public void ShowInTab(OfferPageControlTab offerPageControlTab)
        {
        }

        /// <summary>
        /// The page shows the shop's first good still for sale: its rewards, one small cell each in
        /// a row, and the buy button at its price.
        /// </summary>
        public void ShowInDialog(OfferDescriptionPage currentPage, bool autoShow)
        {
            currentPage.Clear();
            currentPage.SetTitle(Localization.Get("LID.FestivalShop." + _shop.Id + ".Title"));
            currentPage.SetExpiredTime(false, _endTime);
            RewardListGoodEntity good = _shop.GetFirstShopGood(shopGood => shopGood is RewardListGoodEntity && !shopGood.PurchaseExpired()) as RewardListGoodEntity;
            if (good != null)
            {
                currentPage.SetRewards(good.Rewards, good.Rewards.Select((reward, column) => new OfferWindowScheme.Types.Cell(OfferWindowScheme.Types.CellSize.CELL_SIZE_SMALL,
                    new OfferWindowScheme.Types.CellPosition(0, column), false)).ToList());
                currentPage.SetBuyButton(Localization.Get("LID.Offer.Buy"), string.Join(" ", good.GetPrice().Select(price => price.Value)), good.TryPurchase);
            }
        }

        public bool Equals(IOfferPageContent offer)
        {
            FestivalShopLikeOffer other = offer as FestivalShopLikeOffer;
            return other != null && other._shop.Id == _shop.Id;
        }

        public string GetScreenIcon()
        {
            return string.Empty;
        }

        public bool NeedShowClanEmblem()
        {
            return false;
        }
    }
}
