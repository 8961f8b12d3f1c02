/*
 * A button for one gemstone chest option inside a toggle group. Init joins the group and shows the
 * chest's count label and its single-resource price. Selecting the toggle forwards the chest
 * wrapper to the selection handler. Buy attempts the purchase and then reports the chest to the
 * buy handler.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI.Dialogs
{
    public class GemstoneChestsButton : MonoBehaviour
    {
        [SerializeField]
        private Text _countLabel;

        [SerializeField]
        private PriceView _priceView;

        [SerializeField]
        private Toggle _toggle;

        private GemstoneChestWrapper _chestWrapper;

        private Action<GemstoneChestWrapper> _selectionChangedHandler;
        private Action<GemstoneChestWrapper> _buyCompleteHandler;

        public void Init(
            GemstoneChestWrapper chestWrapper,
            ToggleGroup toggleGroup,
            Action<GemstoneChestWrapper> selectionChangedHandler,
            Action<GemstoneChestWrapper> buyCompleteHandler)
        {
            _chestWrapper = chestWrapper;
            _selectionChangedHandler = selectionChangedHandler;
            _buyCompleteHandler = buyCompleteHandler;

            _countLabel.text = Localization.Get(_chestWrapper.CountLid);
            _toggle.group = toggleGroup;

            // The first button initialized into a group with nothing selected turns itself on, so
            // the group starts with one chest chosen.
            if (!toggleGroup.AnyTogglesOn())
            {
                _toggle.isOn = true;
            }

            var price = chestWrapper.ChestGood.GetPrice();

            // The price view can show only one resource; with zero or several price entries it is
            // hidden, while the wrapper and handlers stored above stay set for buying.
            if (price.Count != 1)
            {
                Logger.Error("wrong price");
                _priceView.gameObject.SetActive(false);
                return;
            }

            var current = price.FirstOrDefault();
            _priceView.InitWithoutHacks(current.Key, current.Value);
        }

        public void OnStateSelectedChanged(bool isSelected)
        {
            // Deselection is ignored; the selection handler only ever receives the chest that
            // became selected.
            if (isSelected)
            {
                _selectionChangedHandler(_chestWrapper);
            }
        }
        
        public void OnBuyClicked()
        {
            _chestWrapper.ChestGood.TryCompletePurchaseWithSimpleStrategy();
            // The buy handler is called as soon as the purchase attempt returns.
            _buyCompleteHandler(_chestWrapper);
        }
    }
}
