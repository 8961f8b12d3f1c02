/*
 * Shop good that sets the travel map portal's current soul modifier to this good's value. It
 * counts as one item and holds no resources. It is shown only when the portal reports the value as
 * visible and the base visibility rules also pass. Its purchase action sends nothing to the
 * server. It writes the value to the portal locally and shows a localized message with the
 * formatted value.
 */
using Sh.Settings;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using UnityEngine;

namespace Sh
{
    public class SoulModifierGoodEntity : BaseShopGoodEntity<SoulModifierGood, SoulModifierGoodEntity>
    {
        #region Overrides

        public SoulModifierGoodEntity()
        {
        }

        protected override IPurchaseAction CreatePurchaseAction()
        {
            return new PurchaseAction(this);
        }

        protected override SoulModifierGood GetExtension(ShopGood shopGood)
        {
            return shopGood.GetExtension(SoulModifierGood.Ext);
        }

        protected override IPurchaseInfoDialog ShowDefaultPurchaseInfo()
        {
            SoulModifierInfoDialog dialog = Main.Instance.GuiManager.ShowDialog<SoulModifierInfoDialog>();
            dialog.Init(this);
            return dialog;
        }

        public override ShopGoodContentType GetShopGoodType()
        {
            return ShopGoodContentType.SoulModifier;
        }

        /// <summary>
        /// Always one, whatever the extension data holds.
        /// </summary>
        public override int GetCount()
        {
            return 1;
        }

        public bool IsActiveSoulModifier()
        {
            // Active means this good's value equals the portal's current value within
            // float.Epsilon, which is close to exact equality.
            return Mathf.Abs(GetSoulModifierValue() - Main.Instance.Session.TravelMap.Portal.GetCurrentSoulModifier()) <= float.Epsilon;
        }

        public float GetSoulModifierValue()
        {
            return ShopGoodExtension.SoulModifier;
        }

        public string GetSoulModifierFormatedString()
        {
            // The format drops trailing zeros: 2f gives "2" and 1.5f gives "1.5".
            return string.Format("{0:0.#}", GetSoulModifierValue());
        }

        public string GetName()
        {
            return Localization.Get(ShopGoodExtension.Name);
        }

        public override bool IsVisibleGood()
        {
            // The portal check runs first; when it hides the value, base visibility is never
            // consulted.
            if (!Main.Instance.Session.TravelMap.Portal.IsSoulModifierVisible(GetSoulModifierValue()))
                return false;

            return base.IsVisibleGood();
        }

        public override bool ContainsResources(ResourceType resourceType)
        {
            // False for every resource type, since the good only changes the portal modifier.
            return false;
        }

        #endregion

        private class PurchaseAction : Sh.PurchaseAction
        {
            private readonly SoulModifierGoodEntity _shopGood;

            public PurchaseAction(SoulModifierGoodEntity shopGood)
            {
                _shopGood = shopGood;
            }

            #region Overrides

            public override void SendPurchaseToServer()
            {
            }

            public override void ApplyChangesAfterPurchase()
            {
                // After this call, IsActiveSoulModifier returns true for this good.
                Main.Instance.Session.TravelMap.Portal.SetCurrenSoulModifier(_shopGood.GetSoulModifierValue());
            }

            public override void NotifyAboutPurchase()
            {
                // The formatted modifier is passed as the argument of the localized completion
                // message.
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Portal.Shop.Complete.Purchase.SoulModifier", _shopGood.GetSoulModifierFormatedString()));
            }

            #endregion
        }
    }
}
