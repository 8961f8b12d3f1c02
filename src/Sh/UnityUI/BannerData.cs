using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.Shop.ShopGoods;

namespace Sh.UnityUI
{
    /// <summary>
    /// A festival shop group's banner: the category its chest banner view names, shown as one
    /// banner of its first visible good. Texts and art are looked up by the category's name; the
    /// old price shown is the good's listed price.
    /// </summary>
    public class BannerData : IBannerData
    {
        private readonly AdditionalShopCategoryWrapper _category;
        private readonly ChestBannerView _view;

        public BannerData(AdditionalShopCategoryWrapper category, ChestBannerView view)
        {
            _category = category;
            _view = view;
        }

        public IShopGoodEntity GetShopGood()
        {
            return _category.GetGoodsList(good => good.IsVisibleGood()).FirstOrDefault();
        }

        public IEnumerable<EquipmentTemplate> GetEquipmentRewards()
        {
            return Enumerable.Empty<EquipmentTemplate>();
        }

        public IEnumerable<Reward> GetSimpleRewards()
        {
            var good = GetShopGood() as RewardListGoodEntity;
            return good != null ? good.Rewards : Enumerable.Empty<Reward>();
        }

        public string GetDescriptionLid()
        {
            return "LID.Banner." + _view.CategoryName + ".Description";
        }

        public string GetBackgroundSpriteName()
        {
            return _view.CategoryName;
        }

        public string GetDiscountLid()
        {
            var good = GetShopGood();
            return good != null ? good.GetLocalizedDiscount() : string.Empty;
        }

        public ResourcesCollection GetOldPrice()
        {
            var good = GetShopGood();
            return good != null ? good.GetPrice() : null;
        }
    }
}
