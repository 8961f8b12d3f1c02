/*
 * Shows an animal's shop entry: caption, description, icon, and a purchase button whose look and
 * labels follow the good's state. Init stores the good and refreshes. RefreshContent rebuilds
 * everything through SetAnimal, which first hides all purchase widgets; it then shows and styles
 * the button again and applies restrictions and discount. The dialog refreshes again whenever
 * ShopManager raises RefreshDiamonds. SetCustomContent can replace the purchase area with an
 * outside transform.
 */
using System.Linq;
using JetBrains.Annotations;
using Sh.ResourceLoading.Icons;
using Sh.Restrictions;
using Sh.UnityUI.GuiSystem;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs
{
    public class AnimalPurchaseInfoDialog : BaseDialog, IPurchaseInfoDialog, IDialogWithBottomContent
    {
        [SerializeField]
        private BuyShopGoodEntityButton _purchaseButton;
        [SerializeField]
        private Text _caption;
        [SerializeField]
        private Text _description;
        [SerializeField]
        private Text _buttonText;
        [SerializeField]
        private Text _purchaseButtonText;
        [SerializeField]
        private Text _priceText;
        [SerializeField]
        private Image _icon;
        [SerializeField]
        private GameObject _throbber;
        [SerializeField]
        private Text _restrictionLabel;
        [SerializeField]
        private GameObject _discountContent;
        [SerializeField]
        private GameObject _saleContent;
        [SerializeField]
        private Text _discountLabel;
        [SerializeField]
        private RectTransform _customContentHolder;

        /// <summary>
        /// Null until Init; while it is null, RefreshContent and RefreshRestrictionsAndDiscount
        /// return without changing anything.
        /// </summary>
        [CanBeNull]
        private IAnimalGoodEntity _animalGood = null;

        private void Awake()
        {
            // Paired with the unsubscribe in OnDestroy, so the static event does not refresh a
            // destroyed dialog.
            ShopManager.RefreshDiamonds += RefreshContent;
        }

        private void OnDestroy()
        {
            ShopManager.RefreshDiamonds -= RefreshContent;
        }

        private void RefreshContent()
        {
            if (_animalGood == null)
            {
                return;
            }
            // SetAnimal hides all purchase widgets first, so each one below is switched back on
            // explicitly.
            SetAnimal(_animalGood.GetAnimal());

            _purchaseButton.gameObject.SetActive(true);
            // The button stays visible but uses the desaturated material when the good cannot be
            // bought or a diamond purchase is in progress.
            _purchaseButton.GetComponent<Image>().material = (_animalGood.CanBuy() && !ShopManager.DiamondPurchaseInProgress)
                ? Main.Instance.MaterialsCollection.DefaultUIMaterial
                : Main.Instance.MaterialsCollection.DesaturateMaterial;

            // With a real purchase, the button shows its label and a price from
            // ShopManager.DiamondPrices; without one, only the single button text is shown.
            RealPurchase realPurchase = _animalGood.GetRealPurchase();
            _purchaseButtonText.gameObject.SetActive(realPurchase != null);
            _priceText.gameObject.SetActive(realPurchase != null);
            _buttonText.gameObject.SetActive(realPurchase == null);

            if (realPurchase != null)
            {
                _purchaseButtonText.text = Localization.Get(_animalGood.PurchaseButtonLid());
                _priceText.text = ShopManager.DiamondPrices.GetPrice(realPurchase);
            }
            else
            {
                // This replaces the label that SetAnimal took from the animal's shop settings.
                _buttonText.text = Localization.Get(_animalGood.PurchaseButtonLid());
            }
            RefreshRestrictionsAndDiscount();
        }

        private void RefreshRestrictionsAndDiscount()
        {
            if (_animalGood == null)
            {
                return;
            }

            // The result is tested as a boolean. On failure, the first message in NotCompletedData
            // takes the button's place, and First() needs at least one message there.
            RestrictionsResult<string> bought = _animalGood.CheckRestrictions();

            if (!bought)
            {
                _purchaseButton.gameObject.SetActive(false);
                _restrictionLabel.gameObject.SetActive(true);
                _restrictionLabel.text = bought.NotCompletedData.First();
            }
            else
            {
                _purchaseButton.gameObject.SetActive(true);
                _restrictionLabel.gameObject.SetActive(false);
            }

            string discount = _animalGood.GetLocalizedDiscount();
            // The discount and sale markers appear only when restrictions pass and the localized
            // discount is not empty.
            _discountContent.SetActive(bought && !string.IsNullOrEmpty(discount));
            _saleContent.SetActive(bought && !string.IsNullOrEmpty(discount));
            _discountLabel.text = discount;
        }

        /// <summary>
        /// With a null good, both refresh methods return early and the button is hidden. Otherwise
        /// the button is hidden for a good locked for sale, and then restrictions and discount are
        /// applied.
        /// </summary>
        public void Init(IAnimalGoodEntity animalGood)
        {
            _animalGood = animalGood;
            RefreshContent();
            _purchaseButton.gameObject.SetActive(_animalGood != null && !_animalGood.LockedForSale());
            RefreshRestrictionsAndDiscount();
        }

        public BuyShopGoodEntityButton GetPurchaseButton()
        {
            return _purchaseButton;
        }

        public void HideOnPurchase()
        {
            Hide(true);
        }

        /// <summary>
        /// Sets every purchase widget to hidden, so SetAnimal and SetCustomContent start from a
        /// known state.
        /// </summary>
        private void HidePurchaseContent()
        {
            _discountContent.SetActive(false);
            _saleContent.SetActive(false);

            _purchaseButton.gameObject.SetActive(false);
            _purchaseButtonText.gameObject.SetActive(false);
            _priceText.gameObject.SetActive(false);
            _buttonText.gameObject.SetActive(false);
            _restrictionLabel.gameObject.SetActive(false);
        }

        public void SetAnimal(Settings.Animal animal)
        {
            HidePurchaseContent();
            // Without shop view settings, the error is logged and the dialog hides itself instead
            // of filling in the texts and icon.
            var animalSettings = animal.ShopView;
            if (animalSettings == null)
            {
                Utils.Log.Logger.ErrorFormat("Wrong settings (Animal id: {0})", animal.Id);
                Hide(true);
                return;
            }

            _caption.text = Localization.Get(animalSettings.PurchaseHeaderLid);
            _description.text = Localization.Get(animalSettings.PurchaseDescriptionLid);
            _buttonText.text = Localization.Get(animalSettings.PurchaseButtonLid);
            // Reuses a RawIconLoader on this object, or adds one on first use.
            RawIconLoader rawIconLoader = GetComponent<RawIconLoader>();
            if (rawIconLoader == null) rawIconLoader = gameObject.AddComponent<RawIconLoader>();
            // The throbber shows until the icon load callback swaps it for the icon.
            _icon.gameObject.SetActive(false);
            _throbber.SetActive(true);
            rawIconLoader.Load(_icon, () =>
            {
                _icon.gameObject.SetActive(true);
                _throbber.SetActive(false);
            }, animal.Icon);
        }

        public void SetCustomContent(Transform content)
        {
            HidePurchaseContent();
            // With worldPositionStays false, the content keeps its local position, rotation and
            // scale under the holder.
            content.SetParent(_customContentHolder, false);
        }

        public void SetCustomContentWithForceExpandWidth(Transform content)
        {
            Utils.Log.Logger.Error("AnimalPurchaseInfoDialog.SetCustomContentWithForceExpandWidth not implemented");
        }
    }
}
