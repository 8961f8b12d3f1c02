/*
 * Shows a chest good in a slot. PrepareData caches the chest, its price and the new flag from the
 * entity, and RefreshContent draws the icon, the new marker and a single price. The name and
 * description come from the chest's localization keys, and both are empty when there is no chest.
 */
using System.Linq;
using Sh.UnityUI.Dialogs.Components;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;
using ResourceType = Sh.Settings.ResourceType;

namespace Sh.UnityUI
{
    public class ShopGoodContentChest : ShopGoodContent<ChestGoodEntity>
    {
        [SerializeField]
        Image _chestIcon;
        [SerializeField]
        Image _newIcon;
        [SerializeField]
        ShopPrice _shopPrice;

        Settings.Chest _chest;
        ResourcesCollection _price;
        bool _isNewShopGood;

        public override ShopGoodContentType GetShopGoodType()
        {
            return ShopGoodContentType.Chest;
        }

        protected override void PrepareData(ChestGoodEntity shopGood)
        {
            _chest = shopGood.GetChest();
            _price = shopGood.GetPrice();
            _isNewShopGood = shopGood.IsNewGood();
        }

        public override void RefreshContent()
        {
            // A missing chest or icon leaves the sprite null, blackens the image and logs a
            // warning. Otherwise the image takes the sprite's native size.
            _chestIcon.sprite = _chest == null ? null : _chest.GetIcon();

            if (_chestIcon.sprite == null)
            {
                Logger.Warning("icon not found");
                _chestIcon.color = Color.black;
            }
            else
            {
                _chestIcon.SetNativeSize();
            }

            _newIcon.gameObject.SetActive(_isNewShopGood);

            {
                // A price containing diamonds shows its first nonzero diamond entry. Without
                // diamonds the first entry is used, so a price holding only one other resource at
                // 500 shows that resource and 500. An empty price hides the price view.
                var price = _price.Contains(ResourceType.DIAMOND)
                    ? _price.FirstOrDefault(p => p.Value != 0 && p.Key == ResourceType.DIAMOND)
                    : _price.Count > 0
                        ? _price.FirstOrDefault()
                        : (System.Collections.Generic.KeyValuePair<ResourceType, int>?)null;

                if (price.HasValue)
                {    
                    _shopPrice.gameObject.SetActive(true);
                    _shopPrice.Init(price.Value.Key, price.Value.Value, Palette.GetColor(Palette.Text.Alternative));
                }
                else
                {
                    _shopPrice.gameObject.SetActive(false);
                }
            }
        }

        public override string GetLocalizedName()
        {
            return _chest == null ? string.Empty : Localization.Get(_chest.Name);
        }

        public override string GetLocalizedLongDescription()
        {
            return _chest == null ? string.Empty : Localization.Get(_chest.LongDescription);
        }

        public void OnInfoClick()
        {
            ShopGoodEntity.TryPurchase();
        }
    }
}
