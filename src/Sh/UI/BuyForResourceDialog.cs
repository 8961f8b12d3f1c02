/*
 * Shows a purchase confirmation in one of three modes: turning missing resources into a diamond
 * cost, sending the player to the shop when diamonds themselves are missing, or paying a fixed
 * price in one resource. One of the two Init methods must run first. Each sets which buttons are
 * visible, fills the labels through SetPrice, and wires the buy or shop button to BuyResources,
 * BuyForResource or OpenShop. Those handlers run a checker through ComplexChecker and, on success,
 * call the stored success callback and hide the dialog. An optional updater set by
 * ScheduleUpdatePrice lets Update refresh the price or hide the dialog while it is open.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Checkers;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UI.Helpers;
using Sh.UnityUI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UI
{
    public class BuyForResourceDialog : BaseDialog
    {
        [SerializeField] private Button _buyButton;
        [SerializeField] private Button _cancelButton;
        [SerializeField] private Button _shopButton;
        [SerializeField] private Transform _resourcesContainer;
        [SerializeField] private DifferentSizeContenAligner _resourceAlign;
        [SerializeField] private PriceView _costPriceView;
        [SerializeField] private Text _title;
        [SerializeField] private Text _description;
        [SerializeField] private PriceView _pricePrefab;

        public override bool FailArrowNavigation
        {
            get { return false; }
        }

        /// <summary>
        /// Requested amounts per resource type, read only by the buy-resources mode, where the
        /// diamond entry has already been removed.
        /// </summary>
        private ResourcesCollection _resources;
        private System.Action _successCallback;
        private System.Action _restoreDialogCallback;
        private BuyForResourcePriceUpdater _priceUpdater;
        private System.Func<bool> _purchaseAvaialbleChecker;
        /// <summary>
        /// The resource type that BuyForResource charges and _costPriceView shows; it is always
        /// written together with _priceAmount through SetPrice.
        /// </summary>
        private ResourceType _priceResource;
        private int _priceAmount;
        private ILocationResourcesContext _resourcesContext;

        public void InitBuyResources(ILocationResourcesContext resourcesContext, 
            ResourcesCollection resources, 
            System.Action sucсessCallback,
            System.Action restoreDialogCallback)
        {
            _resourcesContext = resourcesContext;
            _resources = resources;
            _successCallback = sucсessCallback;
            _restoreDialogCallback = restoreDialogCallback;

            // A positive diamond amount means diamonds are what the player lacks, so the dialog
            // offers the shop instead of a diamond conversion.
            bool requireDiamonds = _resources.Any(typeToValue => typeToValue.Key == ResourceType.DIAMOND && typeToValue.Value > 0);

            if (!requireDiamonds)
            {
                // Removed so that the price views and the diamond cost below cover only the other
                // resources; a zero or negative diamond entry would otherwise appear as a row.
                _resources.Remove(ResourceType.DIAMOND);
            }

            _buyButton.gameObject.SetActive(!requireDiamonds);
            _cancelButton.gameObject.SetActive(!requireDiamonds);
            _shopButton.gameObject.SetActive(requireDiamonds);
            _description.gameObject.SetActive(requireDiamonds);

            if (!requireDiamonds)
            {
                _title.text = Localization.Get("LID.Resources.BuyMoreTitle");
            
                foreach (KeyValuePair<ResourceType, int> resourceType in _resources)
                {
                    PriceView priceView = Instantiate(_pricePrefab);
                    priceView.Init(resourceType.Key, resourceType.Value);
                    priceView.transform.SetParent(_resourcesContainer.transform, false);
                }
                _resourceAlign.AlignChildren();

                // The diamond cost depends on the requested amounts and the owner's throne room
                // grade; BuyResources computes it again the same way when the button is clicked.
                SetPrice(ResourceType.DIAMOND, MoneyUtils.GetDiamondsToBuyResources(resources, Main.Instance.Session.Owner.ThroneRoomGrade));
            
                _buyButton.onClick.AddListener(BuyResources);
                _cancelButton.onClick.AddListener(Close);
            }
            else
            {
                _title.text = Localization.Get("LID.Resources.BuyDiamondsTitle");
                _description.text = Localization.Get("LID.Resources.BuyDiamondsDescription");
                _shopButton.onClick.AddListener(OpenShop);
            }
        }

        public void InitBuyForResource(string title, 
            string descr,
            ResourceType priceResource,
            int priceAmount,
            System.Action sucсessCallback,
            System.Action restoreDialogCallback,
            System.Func<bool> purchaseAvaialbleChecker)
        {
            // This mode gets a fresh context; the context is read only by BuyResources and
            // OpenShop, and this method wires neither of them.
            _resourcesContext = new LocationResourcesContext();
            
            _buyButton.gameObject.SetActive(true);
            _cancelButton.gameObject.SetActive(true);
            _shopButton.gameObject.SetActive(false);
            _description.gameObject.SetActive(true);
            _title.text = title;
            _description.text = descr;

            SetPrice(priceResource, priceAmount);

            _successCallback = sucсessCallback;
            _restoreDialogCallback = restoreDialogCallback;
            _purchaseAvaialbleChecker = purchaseAvaialbleChecker;

            _buyButton.onClick.AddListener(BuyForResource);
            _cancelButton.onClick.AddListener(Close);
        }

        /// <summary>
        /// Only the first call takes effect; later calls return early and keep the updater already
        /// stored.
        /// </summary>
        public void ScheduleUpdatePrice(UpdatePriceNeededDelegate updatePriceNeeded, UpdatePriceDelegate updatePrice, bool hideNeeded = true)
        {
            if (_priceUpdater != null)
            {
                return;
            }

            _priceUpdater = new BuyForResourcePriceUpdater(updatePriceNeeded, updatePrice, hideNeeded);
        }

        private void SetPrice(ResourceType resourceType, int value)
        {
            _priceResource = resourceType;
            _priceAmount = value;

            _costPriceView.Init(_priceResource, _priceAmount, Palette.GetColor(Palette.Text.Inverted));
        }

        public override void HandleBack()
        {
            Close();
        }

        private void Close()
        {
            Hide(false);
        }

        private void BuyForResource()
        {
            // With no checker the purchase goes ahead; a checker that returns false stops it
            // without feedback and leaves the dialog open.
            if (_purchaseAvaialbleChecker != null && !_purchaseAvaialbleChecker.Invoke())
            {
                return;
            }

            ResourcesCollection price = new ResourcesCollection(_priceResource, _priceAmount);
            // The check covers only the single price resource and amount set by SetPrice.
            CheckerCase checker = CheckerCaseFactory.CreateForHasEnoughResources(price, _restoreDialogCallback);

            if (ComplexChecker.CheckAndShowDialog(checker, BuyForResource))
            {
                // Listeners are removed on both branches so a later click cannot run the purchase
                // again; this path calls the success callback before hiding, unlike BuyResources.
                _buyButton.onClick.RemoveAllListeners();
                _successCallback();
                Hide(false);
            }
            else
            {
                _buyButton.onClick.RemoveAllListeners();
                Close();
            }
        }

        private void BuyResources()
        {
            // The checker gets, per type, the requested amount plus what is already owned: asking
            // for 500 gold while holding 300 passes 800 gold.
            ResourcesCollection pricesWithResources = _resources.Clone();
            ResourcesCollection ownedResources = new ResourcesCollection();

            foreach (var typeToValue in pricesWithResources)
            {
                ownedResources[typeToValue.Key] += _resourcesContext.GetResource(typeToValue.Key);
            }

            pricesWithResources += ownedResources;

            // The cost is recomputed from _resources rather than read from _priceAmount, with the
            // same formula as InitBuyResources.
            ResourcesCollection diamonds = new ResourcesCollection(ResourceType.DIAMOND, MoneyUtils.GetDiamondsToBuyResources(_resources, Main.Instance.Session.Owner.ThroneRoomGrade));
            CheckerCase checker = CheckerCaseFactory.CreateForBuyResources(_resourcesContext, diamonds, pricesWithResources, _restoreDialogCallback);
            
            if (ComplexChecker.CheckAndShowDialog(checker, BuyResources))
            {
                // Resources are bought through the context only after the check passes, and the
                // dialog hides before the success callback runs.
                _resourcesContext.BuyResources(_resources);
                _buyButton.onClick.RemoveAllListeners();
                Hide(true);
                _successCallback();
            }
            else
            {
                _buyButton.onClick.RemoveAllListeners();
                Close();
            }
        }

        private void OpenShop()
        {
            // The restore callback is handed to the shop call, and then this dialog closes.
            _resourcesContext.OpenShop(_restoreDialogCallback);
            Close();
        }

        public delegate bool UpdatePriceNeededDelegate();
        public delegate KeyValuePair<ResourceType, int> UpdatePriceDelegate();

        /// <summary>
        /// Holds the two delegates and the hide flag given to ScheduleUpdatePrice; only Update
        /// reads them.
        /// </summary>
        protected internal class BuyForResourcePriceUpdater
        {
            public readonly UpdatePriceNeededDelegate UpdatePriceNeeded;
            public readonly UpdatePriceDelegate GetPrice;
            public readonly bool HideDialogNeeded;

            public BuyForResourcePriceUpdater(UpdatePriceNeededDelegate updatePriceNeeded, UpdatePriceDelegate getPrice, bool hideDialogNeeded)
            {
                UpdatePriceNeeded = updatePriceNeeded;
                GetPrice = getPrice;
                HideDialogNeeded = hideDialogNeeded;
            }
        }

        public void Update()
        {
            if (_priceUpdater == null)
            {
                return;
            }
            
            // While the price still needs updating, each call replaces the shown price with the
            // one from GetPrice. Once it no longer does, the dialog hides if HideDialogNeeded is
            // set and otherwise keeps the last price.
            if (_priceUpdater.UpdatePriceNeeded())
            {
                var price = _priceUpdater.GetPrice();
                SetPrice(price.Key, price.Value);
            }
            else
            {
                if (_priceUpdater.HideDialogNeeded)
                {
                    Hide(true);
                }
            }
        }
    }
}
