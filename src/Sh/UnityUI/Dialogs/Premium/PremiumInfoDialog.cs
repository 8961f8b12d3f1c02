/*
 * Fills the premium dialog from the one premium shop good the shop data returns. Other code can
 * then disable the bottom button or put extra content in a holder. Init must get the premium id of
 * that good, or the dialog keeps the prefab's texts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Premium
{
    /// <summary>
    /// Describes the premium account from its shop good; decorators add their content at the
    /// bottom, and an ended sale turns the bottom button off with a reason.
    /// </summary>
    public class PremiumInfoDialog : BaseDialog, IDialogWithBottomContent
    {
        [SerializeField] private Text _title;
        [SerializeField] private Text _description;
        [SerializeField] private Image _icon;
        [SerializeField] private Button _bottomButton;
        [SerializeField] private Text _bottomButtonText;
        [SerializeField] private RectTransform _customContentHolder;

        public void Init(int premiumId)
        {
            var good = DataHelper.Shop.GetPremiumShopGoodEntity();
            // A missing good, or one for another premium, only logs an error and returns; the
            // title, description and icon stay as the prefab has them.
            if (good == null || good.GetPremiumId() != premiumId)
            {
                Utils.Log.Logger.ErrorFormat("PremiumInfoDialog: no premium good for premium {0}", premiumId);
                return;
            }

            _title.text = good.GetLocalizedName();
            _description.text = good.GetLocalizedLongDescription();
            _icon.sprite = Main.Instance.ResourcesManager.Icons.Get(good.GetIconName());
        }

        public void DisableBottomButton(string lid)
        {
            _bottomButton.interactable = false;
            _bottomButtonText.text = Localization.Get(lid);
        }

        /// <summary>
        /// The holder is only switched on here. Passing false to SetParent keeps the content's
        /// local layout instead of its world position.
        /// </summary>
        public void SetCustomContent(Transform content)
        {
            _customContentHolder.gameObject.SetActive(true);
            content.SetParent(_customContentHolder, false);
        }
    }
}
