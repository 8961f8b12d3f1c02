/*
 * Shows the collectors pass offer and acts as the IPurchaseInfoDialog that a purchase flow fills
 * in. The buy button is created once in Awake and handed out through GetPurchaseButton. Init sets
 * the title and rebuilds the reward slots from the good's rewards. SetCustomContent lets a caller
 * place its own block, and HideOnPurchase closes the dialog.
 */
using Sh.Shop.ShopGoods;
using Sh.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Collections
{
    /// <summary>
    /// The collectors pass offer: the pass good's name and rewards, and the buy button its
    /// purchase strategy sets up.
    /// </summary>
    public class CollectorPassDialog : BaseDialog, IPurchaseInfoDialog
    {
        [SerializeField] private Text _title;
        [SerializeField] private RectTransform _rewardsContainer;
        [SerializeField] private RectTransform _buyButtonHolder;
        [SerializeField] private RectTransform _customContentHolder;

        private BuyShopGoodEntityButton _buyButton;

        protected void Awake()
        {
            _buyButton = Main.Instance.GuiFactory.CreateGuiInParent<BuyShopGoodEntityButton>(_buyButtonHolder);
        }

        public void Init(RewardListGoodEntity good)
        {
            _title.text = Localization.Get("LID.Collection.CollectorsPass.Title");
            // Old slots are removed first, so calling Init again does not stack rewards.
            UIUtils.DestroyChildren(_rewardsContainer);
            foreach (var slot in RewardSlotGenerator.CreateRewards(good.Rewards, true))
            {
                // The false argument keeps each slot's local layout when it is moved under the
                // container.
                slot.transform.SetParent(_rewardsContainer, false);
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
            // The holder is switched on only once content is given to it.
            _customContentHolder.gameObject.SetActive(true);
            content.SetParent(_customContentHolder, false);
        }
    }
}
