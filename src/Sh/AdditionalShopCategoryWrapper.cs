using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;

namespace Sh
{
    /// <summary>
    /// One category of an additional shop (portal, tourney, crusade, festival): its name and its
    /// goods, made into shop good entities of their shop once.
    /// </summary>
    public class AdditionalShopCategoryWrapper
    {
        private readonly List<IShopGoodEntity> _goods;

        public AdditionalShopCategoryWrapper(string name, IEnumerable<IShopGoodEntity> goods)
        {
            Name = name;
            _goods = goods.ToList();
        }

        public AdditionalShopCategoryWrapper(string name, IList<ShopGood> goods, IShop shop, Func<ShopGood, IShop, IShopGoodEntity> createEntity)
            : this(name, goods.Select(good => createEntity(good, shop)))
        {
        }

        public string Name { get; }

        public List<IShopGoodEntity> GetGoodsList(Func<IShopGoodEntity, bool> filter)
        {
            return _goods.Where(filter).ToList();
        }

        internal IEnumerable<IShopGoodEntity> Goods => _goods;
    }

    /// <summary>
    /// An additional shop: its categories in order.
    /// </summary>
    public class AdditionalShopWrapper
    {
        private readonly List<AdditionalShopCategoryWrapper> _categories;

        public AdditionalShopWrapper(List<AdditionalShopCategoryWrapper> categories)
        {
            _categories = categories;
        }

        /// <summary>
        /// The categories that have a good to show.
        /// </summary>
        public List<AdditionalShopCategoryWrapper> GetNotEmptyCategoriesList()
        {
            return _categories.Where(category => category.Goods.Any(good => good.IsVisibleGood())).ToList();
        }

        public List<IShopGoodEntity> GetAllShopGoods()
        {
            return _categories.SelectMany(category => category.Goods).ToList();
        }
    }
}
