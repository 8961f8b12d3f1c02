/*
 * Controls the chest dialog's action buttons: an open button, a timer button with a countdown, and
 * a buy button created on demand when a price is due. It also holds an optional clan-rewards panel
 * and a holder for extra content. UpdateButtonState decides which button is visible and whether
 * GetBuyButton may create the buy button, so it has to run before GetBuyButton is asked for one.
 */
using System;
using Sh.Clans.ClanResource;
using Sh.UnityUI.Dialogs.Chests;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    [Serializable]
    public class ChestContentButtonBlock
    {
        [SerializeField] private GameObject _buttonsHolder;
        [SerializeField] private Button _openButton;
        [SerializeField] private Button _timerButton;
        [SerializeField] private Timer _timer;
        
        [SerializeField] private ChestContentClanRewardsBlock _clanRewardsInfo;
        
        [SerializeField] private RectTransform _customContentHolder;

        private BuyShopGoodEntityButton _buyButton;
        private bool _needCreateBuyButton;
        
        /// <summary>
        /// Returns null unless the last UpdateButtonState call found a non-empty price and no
        /// delay. Otherwise it creates the button once inside the buttons holder and reuses it
        /// afterwards.
        /// </summary>
        public BuyShopGoodEntityButton GetBuyButton()
        {
            if (!_needCreateBuyButton)
            {
                return null;
            }

            return _buyButton
                   ?? (_buyButton = Main.Instance.GuiFactory.CreateGuiInParent<BuyShopGoodEntityButton>(_buttonsHolder.transform));
        }

        /// <summary>
        /// A positive delay shows only the timer and blocks buy-button creation, even when a price
        /// is set. With no delay, a non-empty price shows the buy button, if it was already
        /// created, in place of the open button.
        /// </summary>
        public void UpdateButtonState(ResourcesCollection price, int delay)
        {
            var needBuyButton = price != null && !price.IsEmpty();
            _needCreateBuyButton = needBuyButton;
            if (delay <= 0)
            {
                if (_buyButton != null)
                {
                    _buyButton.gameObject.SetActive(needBuyButton);
                }
                _openButton.gameObject.SetActive(!needBuyButton);
                _timerButton.gameObject.SetActive(false);
            }
            else
            {
                if (_buyButton != null)
                {
                    _buyButton.gameObject.SetActive(false);
                }
                _openButton.gameObject.SetActive(false);
                _timerButton.gameObject.SetActive(true);
                
                _timer.Init(delay, null);
                _needCreateBuyButton = false;
            }
        }

        public void HideButtons()
        {
            if (_buttonsHolder != null)
            {
                _buttonsHolder.SetActive(false);
            }
        }

        /// <summary>
        /// Logs an error and does nothing if the panel was not assigned.
        /// </summary>
        public void ShowClanRewardsInfo(ClanResourceRewardChestState chestState, int insufficientResources)
        {
            if (_clanRewardsInfo == null)
            {
                Sh.Utils.Log.Logger.Error("ChestContentButtonBlock.ShowClanRewardsInfo no clan rewards info");
                return;
            }
            
            _clanRewardsInfo.Show(chestState, insufficientResources);
        }

        public void HideClanRewardsInfo()
        {
            if (_clanRewardsInfo != null)
            {
                _clanRewardsInfo.Hide();
            }
        }

        public void SetCustomContent(Transform content)
        {
            _customContentHolder.gameObject.SetActive(true);
            // Passing false keeps the content's local layout values rather than its world
            // position.
            content.SetParent(_customContentHolder, false);
        }
    }
}
