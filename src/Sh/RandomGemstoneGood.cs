/*
 * Backs a random gemstone shop good. Beyond the base defaults, its only behaviour is the info
 * view: it opens a RandomResourcesInfoDialog fed by a gemstone info provider built from the owning
 * entity, and shows its purchase button.
 */
using Sh.Settings;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using Sh.Utils;

namespace Sh
{
    public class RandomGemstoneGood : BaseRandomRewardImpl
    {
        public RandomGemstoneGood(RandomRewardGoodEntity owner) : base(owner)
        {
        }
        
        public override IPurchaseInfoDialog ShowDefaultPurchaseInfo()
        {
            var dialog = Main.Instance.GuiManager.ShowDialog<RandomResourcesInfoDialog>();
            dialog.Init(new PurchaseGemstoneInfoProvider(Owner));
            dialog.ShowPurchaseButton();
            return dialog;
        }
        
        public override void PerformCompletePurchase()
        {
        }

        public override void NotifyAboutPortalPurchase()
        {
        }

        public override void NotifyAboutNormalPurchase()
        {
        }

    }
}
