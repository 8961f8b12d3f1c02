/*
 * Lists a reward list good's rewards by their localized names, one per line, and shows the view's
 * crossed-out old price when it has one. The buy button is made once in Awake and never set up by
 * the dialog itself. Callers of the IPurchaseInfoDialog members fetch it through GetPurchaseButton
 * and close the dialog through HideOnPurchase.
 */
using System.Linq;
using Sh.Rewards;
using Sh.Settings;
using Sh.Shop.ShopGoods;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs
{
    /// <summary>
    /// Purchase dialog of a reward list good shown as two equipment views: the rewards' names,
    /// the old price when the view has one, and the buy button the good prepares.
    /// </summary>
    public class RewardListEquipmentViewsPurchaseDialog : BaseDialog, IPurchaseInfoDialog
    {
        [SerializeField] private Text _rewardsText;
        [SerializeField] private Text _oldPrice;
        [SerializeField] private RectTransform _buyButtonHolder;
        [SerializeField] private RectTransform _customContentHolder;

        private BuyShopGoodEntityButton _buyButton;

        protected void Awake()
        {
            // Made in Awake, so GetPurchaseButton has a button to return whether or not
            // SetShopGood has run.
            _buyButton = Main.Instance.GuiFactory.CreateGuiInParent<BuyShopGoodEntityButton>(_buyButtonHolder);
        }

        public void SetShopGood(RewardListGoodEntity good, RewardListGoodViewTwoEquipmentView view)
        {
            _rewardsText.text = string.Join("\n", good.Rewards.Select(RewardsHelper.GetLocalizedName).ToArray());
            // The old price label is hidden when the view has none. When it has one, it is
            // formatted as a diamond price for a purchase of view.OldPrice.
            _oldPrice.gameObject.SetActive(view.HasOldPrice);
            if (view.HasOldPrice)
            {
                _oldPrice.text = ShopManager.DiamondPrices.GetPrice(new RealPurchase(view.OldPrice));
            }
        }

        public BuyShopGoodEntityButton GetPurchaseButton()
        {
            return _buyButton;
        }

        public void HideOnPurchase()
        {
            Hide(true);
        }

        public void SetCustomContent(Transform content)
        {
            _customContentHolder.gameObject.SetActive(true);
            content.SetParent(_customContentHolder, false);
        }
    }
}
