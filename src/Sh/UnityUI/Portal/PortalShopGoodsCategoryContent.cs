using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Portal
{
    /// <summary>
    /// One category of an additional shop page (portal, tourney, crusade): its name and a view per
    /// visible good. While the shop waits for an update, the goods about to be replaced are shown
    /// desaturated.
    /// </summary>
    public class PortalShopGoodsCategoryContent : MonoBehaviour
    {
        [SerializeField] private Text _name;
        [SerializeField] private RectTransform _goodsContainer;
        [SerializeField] private ShopGoodCommon _goodPrefab;

        private AdditionalShopCategoryWrapper _data;
        private readonly List<ShopGoodCommon> _goods = new List<ShopGoodCommon>();

        public void Init(AdditionalShopCategoryWrapper data)
        {
            _data = data;
            _name.text = Localization.Get(data.Name);
            RefreshGoods();
        }

        public void RefreshGoods()
        {
            foreach (var good in _goods)
            {
                Destroy(good.gameObject);
            }
            _goods.Clear();
            foreach (var good in _data.GetGoodsList(item => item.IsVisibleGood()))
            {
                var view = Instantiate(_goodPrefab, _goodsContainer, false);
                view.Init(new ShopCarouselData(good));
                _goods.Add(view);
            }
        }

        public void WaitForUpdate(bool isWaiting, Func<IShopGoodEntity, bool> isReplaceable)
        {
            foreach (var view in _goods)
            {
                view.gameObject.SetDesaturated(isWaiting && isReplaceable(view.Data.ShopGood));
            }
        }
    }
}
