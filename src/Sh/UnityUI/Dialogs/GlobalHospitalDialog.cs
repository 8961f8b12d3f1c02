/*
 * Tells the player about global healing. Texts and buttons depend on whether the session has the
 * HEALING_IMPROVEMENT feature. With the feature, it shows premium texts and an OK button. Without
 * it, it shows default texts and a button that tries to buy the premium shop good.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs
{
    public class GlobalHospitalDialog : BaseDialog
    {
        [SerializeField] private Text _title;
        [SerializeField] private Text _message;
        [SerializeField] private GameObject _okButton;
        [SerializeField] private GameObject _premiumButton;

        public void Init()
        {
            var premium = Main.Instance.Session.Features.HasFeature(Settings.LocationFeature.Types.FeatureType.HEALING_IMPROVEMENT);
            _title.text = Localization.Get(premium ? "LID.GlobalHealing.PremiumActiveTitle" : "LID.GlobalHealing.DefaultTitle");
            _message.text = Localization.Get(premium ? "LID.GlobalHealing.PremiumActiveMessage" : "LID.GlobalHealing.DefaultMessage");
            _okButton.SetActive(premium);
            _premiumButton.SetActive(!premium);
        }

        public void OnPremiumButtonClick()
        {
            var good = DataHelper.Shop.GetPremiumShopGoodEntity();
            if (good != null)
            {
                good.TryPurchase();
            }
            else
            {
                Utils.Log.Logger.Error("Premium good are not found!");
            }
            
            // Hides whether or not the good was found.
            Hide();
        }
    }
}
