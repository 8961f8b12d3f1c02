/*
 * Shows the current lottery of a LotteryController and keeps the view in step with it. Init
 * subscribes Refresh to lottery and lock changes and OnSpinResponse to spin answers, and removes
 * these subscriptions when the dialog closes. Refresh rebuilds the prize slots and price texts,
 * and shows the waiting indicator while the controller is locked or the lottery is missing or
 * uninitialised. Each spin button checks lock, readiness and funds before asking the controller.
 * The answer's prize id is looked up among the lottery's prizes, and a found prize is applied,
 * announced and followed by a refresh.
 */
using System.Linq;
using Sh.Checkers;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs.Components;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.Lottery
{
    /// <summary>
    /// A festival lottery: its prizes with what each has given, the spin prices in the event
    /// resource and in diamonds, and the spin buttons. A spin goes to the server; the prize it
    /// answers with is applied and announced. Short of the event resource, the festival's ad offer
    /// is shown instead (when the festival has one).
    /// </summary>
    public class LotteryDialog : BaseDialog
    {
        /// <summary>
        /// Container whose children are destroyed and rebuilt on each Refresh.
        /// </summary>
        [SerializeField] private RectTransform _prizes;
        [SerializeField] private Image _resourceIcon;
        [SerializeField] private Text _resourcePrice;
        [SerializeField] private Text _diamondsPrice;
        [SerializeField] private GameObject _waiting;

        /// <summary>
        /// Set by Init; every other method dereferences it, so Init must run first.
        /// </summary>
        private LotteryController _controller;

        public void Init(LotteryController controller)
        {
            _controller = controller;
            _controller.OnLotteryChanged += Refresh;
            _controller.OnLockChanged += Refresh;
            _controller.OnResponse += OnSpinResponse;
            // The subscriptions end when the dialog closes, so the controller stops calling
            // Refresh and OnSpinResponse on a closed dialog.
            AddCloseCallback(Unsubscribe);
            Refresh();
        }

        private void Unsubscribe()
        {
            _controller.OnLotteryChanged -= Refresh;
            _controller.OnLockChanged -= Refresh;
            _controller.OnResponse -= OnSpinResponse;
        }

        private void Refresh()
        {
            var lottery = _controller.CurrentLottery;
            // The waiting indicator is set before the early return, so it is shown while the
            // lottery is missing or not ready.
            _waiting.SetActive(_controller.IsLocked() || lottery == null || !lottery.IsInitialized());
            // Old slots are destroyed before the readiness check, so a lottery that is not ready
            // shows no stale prizes.
            _prizes.DestroyChildren();
            if (lottery == null || !lottery.IsInitialized())
            {
                return;
            }
            foreach (var slot in RewardSlotGenerator.CreateRewards(lottery.GetPrizes(), SlotVisualOptions.Default))
            {
                // Passing false keeps each slot's local layout instead of its world position.
                slot.transform.SetParent(_prizes, false);
            }
            _resourceIcon.sprite = Main.Instance.SpriteStorages.ResourceIcons.GetGameResourceSprite(lottery.GetEventResourceType());
            _resourcePrice.text = StringUtils.FormatInt(lottery.GetResourcesSpinPrice());
            _diamondsPrice.text = StringUtils.FormatInt(lottery.GetDiamondsSpinPrice());
        }

        public void OnSpinForResourceClicked()
        {
            var lottery = _controller.CurrentLottery;
            // Same guard as Refresh: a click while the waiting indicator is shown does nothing.
            if (_controller.IsLocked() || lottery == null || !lottery.IsInitialized())
            {
                return;
            }
            // When the event resource is short, no spin is sent; the festival ad dialog opens if
            // the controller has an ad controller, otherwise a message is shown.
            if (!Game.Instance.Location.OurResources.HasEnoughResource(lottery.GetEventResourceType(), lottery.GetResourcesSpinPrice()))
            {
                if (_controller.AdController != null)
                {
                    Main.Instance.GuiManager.ShowDialog<HasNotFestivalResourceDialog>().Init(_controller.AdController);
                }
                else
                {
                    Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Lottery.NotEnoughResource"));
                }
                return;
            }
            _controller.SpinForEventResource();
        }

        public void OnSpinForDiamondsClicked()
        {
            var lottery = _controller.CurrentLottery;
            if (_controller.IsLocked() || lottery == null || !lottery.IsInitialized())
            {
                return;
            }
            var check = CheckerCaseFactory.CreateForHasEnoughResources(LocationResourcesContext.Instance,
                new ResourcesCollection(ResourceType.DIAMOND, lottery.GetDiamondsSpinPrice()), null);
            // This method itself is handed to the checker. The spin goes ahead only when the check
            // returns true.
            if (!ComplexChecker.CheckAndShowDialog(check, OnSpinForDiamondsClicked))
            {
                return;
            }
            _controller.SpinForDiamond();
        }

        private void OnSpinResponse(SpinLotteryRewardResponse response)
        {
            // An id that matches no prize is logged, and nothing is applied or refreshed.
            var prize = _controller.CurrentLottery.GetPrizes().FirstOrDefault(item => item.Id == response.PrizeId);
            if (prize == null)
            {
                Sh.Utils.Log.Logger.Error("LotteryDialog: no prize " + response.PrizeId);
                return;
            }
            // The prize is applied before the message and Refresh, so the rebuilt view already
            // reflects the reward.
            _controller.ApplyPrize(prize, response.Reward);
            Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Lottery.PrizeWon$1", prize.GetName()));
            Refresh();
        }
    }
}
