/*
 * Shows an auto clicker good of the portal shop as a purchase dialog. Awake creates the shop's buy
 * button in its holder, Init fills the icon and working time from the view data, and the shop then
 * reaches the button through GetPurchaseButton and closes the dialog with HideOnPurchase. Custom
 * content is placed under the same parent as the button holder.
 */
using Sh.ResourceLoading.Icons;
using Sh.Shop.ShopGoods;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Portal
{
    /// <summary>
    /// Purchase info of an auto clicker sold in the portal shop: its icon and working time, with
    /// the shop's buy button below.
    /// </summary>
    public class AutoClickerPortalPurchaseInfoDialog : BaseDialog, IPurchaseInfoDialog
    {
        [SerializeField] private Image _icon;
        [SerializeField] private RawIconLoader _iconLoader;
        [SerializeField] private Text _duration;
        [SerializeField] private RectTransform _buyButtonHolder;

        private BuyShopGoodEntityButton _buyButton;

        protected void Awake()
        {
            // Created once in Awake, so every later GetPurchaseButton call returns this same
            // button.
            _buyButton = Main.Instance.GuiFactory.CreateGuiInParent<BuyShopGoodEntityButton>(_buyButtonHolder);
        }

        public void Init(IAutoClickerGoodViewData data)
        {
            // With no icon name the image keeps the sprite the prefab gives it.
            if (!string.IsNullOrEmpty(data.Icon))
            {
                _iconLoader.Load(_icon, null, data.Icon);
            }
            _duration.text = DateUtils.FormatSeconds(data.WorkingSeconds, 2);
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
            // Passing false keeps the content's local position, rotation and scale instead of its
            // world ones.
            content.SetParent(_buyButtonHolder.parent, false);
        }
    }
}
