/*
 * Starts buying the premium shop good from the prolong tooltip, and logs an error when no such
 * good exists.
 */
using UnityEngine;

namespace Sh.UnityUI
{
    public class ProlongPremiumTooltip : BaseTooltip
    {
        public void OnProlongButtonClicked()
        {
            var goodEntity = DataHelper.Shop.GetPremiumShopGoodEntity();
            if (goodEntity != null)
            {
                goodEntity.TryPurchase();
            }
            else
            {
                Sh.Utils.Log.Logger.Error("Premium good are not found!");
            }
        }
    }
}
