/*
 * Shows a diamond pack. The icon comes from the entity's icon applier and the price label from the
 * shop's diamond price list, with a throbber shown while that price string is empty. The view
 * redraws whenever ShopManager raises RefreshDiamonds, to which it is subscribed for the
 * component's lifetime. While a diamond purchase is in progress the background uses the disabled
 * style. A nonzero first-payment bonus turns the bonus view into a price view.
 */
using Sh.Settings;
using Sh.UI.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class ShopGoodContentDiamond : ShopGoodContent<DiamondGoodEntity>
    {
        [SerializeField]
        Image _diamondIcon;
        [SerializeField]
        Image _newIcon;
        [SerializeField]
        Text _priceLabel;
        [SerializeField]
        GameObject _throbber;

        ResourcesCollection _price;
        bool _isNewShopGood;

        public override ShopGoodContentType GetShopGoodType()
        {
            return ShopGoodContentType.Diamond;
        }

        public override ShopGoodCommon.BackgroundStateView GetBackgroundState()
        {
            // Checked on every background query, so the next refresh after the purchase flag
            // changes picks up the matching style.
            return ShopManager.DiamondPurchaseInProgress ? ShopGoodCommon.BackgroundStateView.Disabled : ShopGoodCommon.BackgroundStateView.CryptoShop;
        }

        protected override void PrepareData(DiamondGoodEntity shopGood)
        {
            // Only the new flag is cached. Icon and price are read fresh on each RefreshContent,
            // so a RefreshDiamonds call shows current values.
            _isNewShopGood = shopGood.IsNewGood();
        }

        void Awake()
        {
            ShopManager.RefreshDiamonds += OnRefreshDiamonds;
        }

        void OnDestroy()
        {
            ShopManager.RefreshDiamonds -= OnRefreshDiamonds;
        }

        void OnRefreshDiamonds()
        {
            RefreshContent();
            OnRefreshView();
        }

        public override void RefreshContent()
        {
            ShopGoodEntity.GetIconApplier().Apply(_diamondIcon, IconApplierOptions.Default.DisablePreserveAspect().UseAutoThrobber());
            _newIcon.gameObject.SetActive(_isNewShopGood);

            {
                var priceString = ShopManager.DiamondPrices.GetPrice(ShopGoodEntity.GetRealPurchase());
                _priceLabel.text = priceString;

                // An empty price string shows the throbber in place of the label.
                if (priceString == string.Empty)
                {
                    _throbber.gameObject.SetActive(true);
                    _priceLabel.gameObject.SetActive(false);
                }
                else
                {
                    _throbber.gameObject.SetActive(false);
                    _priceLabel.gameObject.SetActive(true);
                }
            }
        }

        public override void RefreshBonusView(ShopGoodBonusViewController bonusViewController)
        {
            var bonus = ShopGoodEntity.GetBonusDiamonds();
            // A zero bonus falls back to the base behaviour; any other amount is shown with the
            // first-payment title and bonus texts.
            if (bonus == 0)
                base.RefreshBonusView(bonusViewController);
            else
                bonusViewController.ShowPriceView(Localization.Get("LID.Offers.FirstPayment"), ResourceType.DIAMOND, bonus,
                    Localization.Get("LID.Offers.FirstPayment.Bonus"));
        }

        public override string GetLocalizedName()
        {
            return ShopGoodEntity.GetLocalizedName();
        }

        public override string GetLocalizedLongDescription()
        {
            return string.Empty;
        }
    }
}
