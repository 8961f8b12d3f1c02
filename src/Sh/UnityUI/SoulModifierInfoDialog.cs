/*
 * Shows a soul-modifier shop good with its name, multiplier and a localized description. Below
 * these it shows exactly one of three things: a purchased label, an unavailable label or the buy
 * button. Awake creates the buy button once in its holder. Init fills the texts and picks the
 * bottom state from the good and the portal's battle availability. The interface members expose
 * that button, hide the dialog immediately after a purchase and accept custom content, which is
 * only logged.
 */
namespace Sh.UnityUI
{
    using Sh.Session;

    using UnityEngine;
    using UnityEngine.UI;

    public class SoulModifierInfoDialog : BaseDialog, IPurchaseInfoDialog, IDialogWithBottomContent
    {
        [SerializeField]
        private Text _soulModifierNameLabel;
        [SerializeField]
        private Text _soulModifierCountLabel;
        [SerializeField]
        private Text _soulModifierDescriptionLabel;

        [SerializeField]
        private Text _purchasedLabel;

        [SerializeField]
        private RectTransform _buyButtonHolder;
        [SerializeField]
        private Text _unavailableLebel;

        private BuyShopGoodEntityButton _buyButton;

        protected void Awake()
        {
            // Created once per dialog instance, so GetPurchaseButton returns the same button
            // across repeated Init calls.
            _buyButton = Main.Instance.GuiFactory.CreateGuiInParent<BuyShopGoodEntityButton>(_buyButtonHolder);
        }

        public void Init(SoulModifierGoodEntity shopGoodEntity)
        {
            _soulModifierNameLabel.text = shopGoodEntity.GetName();
            _soulModifierCountLabel.text = $"x{shopGoodEntity.GetSoulModifierFormatedString()}";

            // The formatted multiplier is inserted into the localized description inside a
            // rich-text color tag.
            _soulModifierDescriptionLabel.text = Localization.Get(
                    "LID.Portal.Soul.Modifier.Description",
                    $"<color=#FFFC35FF>{shopGoodEntity.GetSoulModifierFormatedString()}</color>");

            var portalManager = Main.Instance.Session.TravelMap.Portal;
            // An active modifier shows the purchased label even when battles are unavailable. The
            // buy button shows only when the modifier is inactive and battles are available.
            if (shopGoodEntity.IsActiveSoulModifier())
            {
                _purchasedLabel.gameObject.SetActive(true);
                _unavailableLebel.gameObject.SetActive(false);
                _buyButtonHolder.gameObject.SetActive(false);
            }
            else if (!portalManager.IsBattlesAvailable())
            {
                _purchasedLabel.gameObject.SetActive(false);
                _unavailableLebel.gameObject.SetActive(true);
                _buyButtonHolder.gameObject.SetActive(false);
            }
            else
            {
                _purchasedLabel.gameObject.SetActive(false);
                _unavailableLebel.gameObject.SetActive(false);
                _buyButtonHolder.gameObject.SetActive(true);
            }
        }

        public BuyShopGoodEntityButton GetPurchaseButton()
        {
            return _buyButton;
        }

        public void HideOnPurchase()
        {
            // Passes true so the dialog hides immediately after a purchase.
            Hide(true);
        }

        public void SetCustomContent(Transform content)
        {
            // Only logs a warning and leaves the dialog unchanged; the given content is not added.
            Sh.Utils.Log.Logger.Warning("SoulModifierInfoDialog.SetCustomContent is not implemented");
        }
    }
}
