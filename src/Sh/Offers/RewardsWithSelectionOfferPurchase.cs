using System.Collections.Generic;
using JetBrains.Annotations;
using Sh.Offers.Logic;
using Sh.ServerInteraction;
using Sh.Settings;
using UnityEngine;

namespace Sh.Offers
{
    /// <summary>
    /// Purchase for offers with a choice of reward; the selected index comes from the server state,
    /// else from the last locally saved choice, else none (treated as 0).
    /// </summary>
    public class RewardsWithSelectionOfferPurchase : IOfferPurchase
    {
        [NotNull] private readonly Offer _offer;
        [NotNull] private readonly RewardsOfferState _state;
        private int? _currentRewardIndex;
        private bool _isPurchaseInProgress;

        public RewardsWithSelectionOfferPurchase([NotNull] Offer offer, [NotNull] RewardsOfferState state)
        {
            _offer = offer;
            _state = state;

            if (_state.HasSelectedReward)
            {
                _currentRewardIndex = _state.SelectedReward;
            }
            else
            {
                // Проверяем подборку локально.
                var storedSelectedRewardIndex = -1;
                storedSelectedRewardIndex = SharedData.AccountDependent.LoadInt(StorageKey, storedSelectedRewardIndex);
                if (storedSelectedRewardIndex != -1)
                {
                    _currentRewardIndex = storedSelectedRewardIndex;
                }
            }
        }

        [NotNull]
        private string StorageKey
        {
            get { return string.Format("SelectionRewardIndex{0}", _offer.GetId()); }
        }

        public void Perform(RealPurchase price)
        {
            // The choice is sent to the server and the store purchase starts only in its response
            // callback; with no choice made or a purchase in progress, nothing is bought.
            RememberSelectedRewardIndex(delegate
            {
                MRGSWrapper.Buy(new BuyableOfferWrapper(price));
            }, true);
            // Set after the call so the in-progress check inside RememberSelectedRewardIndex still
            // passes for this purchase.
            _isPurchaseInProgress = true;
        }

        /// <summary>
        ///     Функция вызывается для подписки на событие сервера о покупке товаров за алмазы.
        /// </summary>
        public void SubscribeView()
        {
            _isPurchaseInProgress = ShopManager.DiamondPurchaseInProgress;
            ShopManager.RefreshDiamonds += OnRefreshDiamonds;
        }

        /// <summary>
        ///     Функция вызывается для отписки от события сервера о покупке товаров за алмазы.
        /// </summary>
        public void UnSubscribeView()
        {
            // Сохраняем подборку локально.
            if (ServerConnector.Instance.IsOnline())
            {
                // Saves the choice locally only when online; with purchase false nothing is sent
                // to the server.
                RememberSelectedRewardIndex(null, false);
            }

            ShopManager.RefreshDiamonds -= OnRefreshDiamonds;
        }

        /// <summary>
        ///     Обработка события сервера о покупке товаров за алмазы.
        /// </summary>
        private void OnRefreshDiamonds()
        {
            _isPurchaseInProgress = ShopManager.DiamondPurchaseInProgress;
        }

        [NotNull]
        public IList<Reward> GetSelectionRewardsList()
        {
            return _state.SelectionRewardsList;
        }

        [NotNull]
        public Reward GetSelectedReward()
        {
            if (_currentRewardIndex != null)
            {
                // Clamped so a stored index from a longer reward list stays in range; an empty
                // list still throws.
                _currentRewardIndex = Mathf.Clamp(_currentRewardIndex.Value, 0,
                    _state.SelectionRewardsList.Count - 1);
            }

            return _state.SelectionRewardsList[_currentRewardIndex.GetValueOrDefault()];
        }

        public int GetSelectedRewardIndex()
        {
            return _currentRewardIndex.GetValueOrDefault();
        }

        /// <summary>
        ///     Сообщаем выбор награды в подборке на сервер.
        /// </summary>
        /// <param name="onResult">Действия для выполнения после получения ответа с сервера.</param>
        /// <param name="purchase">Флаг Пакет куплен.</param>
        private void RememberSelectedRewardIndex(System.Action<BaseResponse> onResult, bool purchase)
        {
            // The choice is locked during a purchase so a late change cannot override what is
            // being bought.
            if (!_currentRewardIndex.HasValue || _isPurchaseInProgress)
            {
                return;
            }

            if (purchase)
            {
                OfferCommands.SelectReward(_offer.GetId(), _currentRewardIndex.Value, onResult);
                OfferRewardsLogic.Instance.RememberSelectedRewardIndex(_offer, _currentRewardIndex.Value);
            }

            SharedData.AccountDependent.SaveInt(StorageKey, _currentRewardIndex.Value);
        }

        /// <summary>
        ///     Функция выбирает награду в подборке по указанному индексу.
        /// </summary>
        /// <param name="data">данные для отрисовки награды на диалоге.</param>
        /// <param name="reward">награда.</param>
        public void SelectReward(OfferRewardWithSelectionCustomDisplayData data, Reward reward)
        {
            // IndexOf gives -1 for a reward not in the list; GetSelectedReward later clamps it to
            // 0.
            _currentRewardIndex = _state.SelectionRewardsList.IndexOf(reward);
            data.DispatchRewardSelectionChanged(reward);
        }

        /// <summary>
        ///     Функция выбирает следующую награду в подборке.
        /// </summary>
        /// <param name="data">данные для отрисовки награды на диалоге.</param>
        public bool SelectNextReward(OfferRewardWithSelectionCustomDisplayData data)
        {
            if (_isPurchaseInProgress)
            {
                return false;
            }

            // A null index stays null after ++, so GetValueOrDefault makes the first step select
            // index 0.
            _currentRewardIndex++;

            if (_currentRewardIndex >= _state.SelectionRewardsList.Count)
            {
                _currentRewardIndex = 0;
            }

            data.DispatchRewardSelectionChanged(GetSelectedReward());

            return true;
        }

        /// <summary>
        ///     Функция выбирает предыдущую награду в подборке.
        /// </summary>
        /// <param name="data">данные для отрисовки награды на диалоге.</param>
        public bool SelectPreviousReward(OfferRewardWithSelectionCustomDisplayData data)
        {
            if (_isPurchaseInProgress)
            {
                return false;
            }

            // With a null index, decrement keeps it null and the comparison is false, so selection
            // stays at index 0.
            _currentRewardIndex--;

            if (_currentRewardIndex < 0)
            {
                _currentRewardIndex = _state.SelectionRewardsList.Count - 1;
            }

            data.DispatchRewardSelectionChanged(GetSelectedReward());

            return true;
        }
    }
}
