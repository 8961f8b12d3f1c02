/*
 * Fills the dialog from one premium good and wires its two purchase buttons. Init must run before
 * any click, because Buy reads the good that Init stores. Each button gets the store purchase for
 * its length, or is hidden when the good has none.
 */
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Premium
{
    /// <summary>
    /// Sells the premium account for real money: the short and the long premium each have a button
    /// with the store price, and a click starts that store purchase.
    /// </summary>
    public class PremiumShopDialog : BaseDialog
    {
        [SerializeField] private Text _title;
        [SerializeField] private Text _description;
        [SerializeField] private Image _icon;
        [SerializeField] private Button _smallButton;
        [SerializeField] private Text _smallPrice;
        [SerializeField] private Button _largeButton;
        [SerializeField] private Text _largePrice;

        private PremiumGoodEntity _good;

        public void Init(PremiumGoodEntity good)
        {
            _good = good;
            _title.text = good.GetLocalizedName();
            _description.text = good.GetLocalizedLongDescription();
            _icon.sprite = Main.Instance.ResourcesManager.Icons.Get(good.GetIconName());
            InitButton(_smallButton, _smallPrice, good.GetRealPurchase(false));
            InitButton(_largeButton, _largePrice, good.GetRealPurchase(true));
        }

        private void InitButton(Button button, Text price, RealPurchase realPurchase)
        {
            // A good without a purchase of this length hides the button and leaves its old price
            // text and listeners in place.
            button.gameObject.SetActive(realPurchase != null);
            if (realPurchase == null)
            {
                return;
            }

            price.text = ShopManager.DiamondPrices.GetPrice(realPurchase);
            // Clearing first keeps a second Init from stacking another purchase on the same
            // button, so one click starts one purchase.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() => Buy(realPurchase));
        }

        private void Buy(RealPurchase realPurchase)
        {
            _good.GetShop().ProcessRealPurchaseGood(_good, realPurchase);
            Hide();
        }
    }
}
