using Sh.Rewards.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Premium
{
    /// <summary>
    /// Shows a premium account received as a reward and for how many days it runs.
    /// </summary>
    public class PremiumRewardDialog : BaseDialog
    {
        [SerializeField] private Text _title;
        [SerializeField] private Text _duration;
        [SerializeField] private Image _icon;

        public void Init(int premiumId, int durationSeconds)
        {
            var good = DataHelper.Shop.GetPremiumShopGoodEntity();
            if (good != null && good.GetPremiumId() == premiumId)
            {
                _title.text = good.GetLocalizedName();
                _icon.sprite = Main.Instance.ResourcesManager.Icons.Get(good.GetIconName());
            }

            _duration.text = PremiumRewardHelper.GetPremiumDaysLocalization(durationSeconds);
        }
    }
}
