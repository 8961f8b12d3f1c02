/*
 * Shop good that grants a fixed list of rewards, possibly for a real-money purchase, with
 * presentation set by an optional view setting. The view type picks the info dialog (equipment,
 * spell tooltip, collector pass, auto clicker or the base dialog) and, for spells, the displayed
 * count. GetRealPurchase wraps the real-money settings once. That result decides the price shown
 * on buttons and portal views, the buy component type, and whether PurchaseAction sends a real
 * purchase. The spell and auto clicker paths read Rewards[0], so those view types need at least
 * one reward.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Restrictions;
using Sh.Restrictions.Context;
using Sh.Settings;
using Sh.ServerInteraction;
using Sh.Shop.ShopGoods;
using Sh.UI.Helpers;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs;
using Sh.UnityUI.Dialogs.Collections;
using Sh.UnityUI.Dialogs.SpellFactories;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.Portal;
using Sh.Utils;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.Shop.ShopGoods
{
    /// <summary>
    /// Also serves as the view holder for auto clicker dialogs through GetAutoClickerViewData.
    /// </summary>
    public class RewardListGoodEntity : BaseShopGoodEntity<RewardListGood, RewardListGoodEntity>,
        IAutoClickerViewHolder
    {
        private RealPurchase _purchase;

        protected override IPurchaseAction CreatePurchaseAction()
        {
            return new PurchaseAction(this);
        }

        public override ShopGoodContentType GetShopGoodType()
        {
            return ShopGoodContentType.RewardList;
        }

        public override int GetCount()
        {
            // Only the SPELL view reports a count, taken from the spell reward in the first
            // reward. No view, or any other view type, counts as 1.
            var view = GetViewData();
            if (view == null)
            {
                return 1;
            }

            switch (view.ViewType)
            {
                case RewardListGoodView.Types.ViewType.SPELL:
                    return Rewards[0].GetExtension(SpellReward.Ext).Count;
            }

            return 1;
        }

        public override bool ContainsResources(ResourceType resourceType)
        {
            return false;
        }

        protected override RewardListGood GetExtension(ShopGood shopGood)
        {
            return shopGood.GetExtension(RewardListGood.Ext);
        }

        public IIconApplier GetIconApplier()
        {
            return new DynamicIconApplier(ShopGoodExtension.Icon);
        }

        /// <summary>
        /// Reads the settings' reward list directly; the spell and auto clicker paths index it at
        /// 0.
        /// </summary>
        public IList<Reward> Rewards => ShopGoodExtension.RewardsList;
        
        public RewardListGoodView GetViewData()
        {
            return ShopGoodExtension.View;
        }

        public override RealPurchase GetRealPurchase()
        {
            if (!ShopGoodExtension.HasRealPurchase)
            {
                return null;
            }

            // Null whenever the settings have no real purchase; otherwise the wrapper is created
            // once and cached in _purchase.
            return _purchase ?? (_purchase = new RealPurchase(ShopGoodExtension.RealPurchase));
        }

        protected override void SetPriceToPurchaseButton(BuyShopGoodEntityButton button)
        {
            // When a real-money price exists, it replaces the base price on the button.
            var realPurchase = GetRealPurchase();
            if (realPurchase != null)
            {
                button.SetPrice(realPurchase);
            }
            else
            {
                base.SetPriceToPurchaseButton(button);
            }
        }

        public override void PreparePortalPriceView(PortalShopGoodPriceView priceView)
        {
            var realPurchase = GetRealPurchase();
            if (realPurchase == null)
            {
                base.PreparePortalPriceView(priceView);
                return;
            }

            // An old price is shown only for TWO_EQUIPMENT_VIEW when that view sets one; every
            // other case passes null as the old price.
            var oldPrice = (RealPurchase) null;
            RewardListGoodView view = this.GetViewData();
            if (view != null)
            {
                switch (view.ViewType)
                {
                    case RewardListGoodView.Types.ViewType.TWO_EQUIPMENT_VIEW:
                        var twoEqView = view.GetExtension(RewardListGoodViewTwoEquipmentView.Ext);
                        oldPrice = (!twoEqView.HasOldPrice) ? null : new RealPurchase(twoEqView.OldPrice);
                        break;
                }
            }

            priceView.SetPrice(realPurchase, oldPrice);
        }

        protected override IPurchaseInfoDialog ShowDefaultPurchaseInfo()
        {
            var view = GetViewData();
            if (view == null)
            {
                // With no view the base info dialog is used. CARDS_PACK and unknown view types
                // also fall back to it, and unknown types log an error first.
                return base.ShowDefaultPurchaseInfo();
            }

            switch (view.ViewType)
            {
                case RewardListGoodView.Types.ViewType.TWO_EQUIPMENT_VIEW:
                    return ShowEquipmentViewsDialog();
                case RewardListGoodView.Types.ViewType.SPELL:
                    return ShowSpellDialog();
                case RewardListGoodView.Types.ViewType.COLLECTORS_PASS:
                    return ShowCollectorPathDialog();
                case RewardListGoodView.Types.ViewType.CARDS_PACK:
                    return base.ShowDefaultPurchaseInfo();
                case RewardListGoodView.Types.ViewType.AUTO_CLICKER_VIEW:
                    return ShowAutoclickerPurchaseDialog();
                default:
                    Logger.ErrorFormat("RewardListGoodEntity.ShowDefaultPurchaseInfo unknown viewType {0}", view.ViewType);
                    return base.ShowDefaultPurchaseInfo();
            }
        }

        private RewardListEquipmentViewsPurchaseDialog ShowEquipmentViewsDialog()
        {
            var dialog = Main.Instance.GuiManager.ShowDialog<RewardListEquipmentViewsPurchaseDialog>();
            // The dialog receives both the good and its two-equipment view settings.
            dialog.SetShopGood(this, GetViewData().GetExtension(RewardListGoodViewTwoEquipmentView.Ext));
            return dialog;
        }

        private IPurchaseInfoDialog ShowSpellDialog()
        {
            // Treats the first reward as the spell reward. An unknown spell id yields no tooltip
            // and a null result.
            var spellReward = Rewards[0].GetExtension(SpellReward.Ext);
            var spell = DataHelper.Spells.GetSpellProvider(spellReward.SpellId);

            if (spell == null)
            {
                return null;
            }
            
            SpellFactoryInfoTooltip tooltip = null;
            // The tooltip is only created inside the callback on the active dialog, so it stays
            // null, and null is returned, if the callback does not run.
            Main.Instance.GuiManager.TryPerformActionOnActiveDialog<BaseDialog>(baseDialog =>
            {
                tooltip = Main.Instance.GuiManager.ShowTooltip<SpellFactoryInfoTooltip>(baseDialog, Vector3.zero);
                // Filled from the spell provider plus the count from the reward, then centred on
                // the active dialog's RectTransform.
                tooltip.InitForPurchase(spell.GetPurchaseDescriptionLid(), spell.GetIcon(), spell.GetNameLid(), spell.GetAbilityId(), spell.GetTotalSpellsCount(), spellReward.Count, spell.GetGrade());
                tooltip.ShowInCenter(baseDialog.GetComponent<RectTransform>());
            });
            return tooltip;
        }

        private CollectorPassDialog ShowCollectorPathDialog()
        {
            var dialog = Main.Instance.GuiManager.ShowDialog<CollectorPassDialog>();
            dialog.Init(this);
            return dialog;
        }

        private AutoClickerPortalPurchaseInfoDialog ShowAutoclickerPurchaseDialog()
        {
            var dialog = Main.Instance.GuiManager.ShowDialog<AutoClickerPortalPurchaseInfoDialog>();
            dialog.Init(GetAutoClickerViewData());
            return dialog;
        }
        

        public RestrictionsResult<string> CheckRestrictions()
        {
            // Null here means there are no visibility restrictions to check, not that they passed.
            if (VisibilityRestrictions == null)
            {
                return null;
            }

            return VisibilityRestrictions.CheckOrGetNotCompletedDescriptions(RestrictionContext.Simple);
        }

        protected override System.Type GetTypeOfBuyComponent()
        {
            // Goods paid with real money use the base buy component; all others use
            // BuyRandomEquipmentComponentWrapper.
            return GetRealPurchase() != null ? base.GetTypeOfBuyComponent() : typeof(BuyRandomEquipmentComponentWrapper);
        }

        public IAutoClickerGoodViewData GetAutoClickerViewData()
        {
            // Reads the auto clicker reward from the first reward. The view extension is null when
            // there is no view, and the last argument is true when there is no real purchase.
            var rewards = Rewards[0].GetExtension(AutoClickerReward.Ext);
            var view = this.GetViewData();
            var viewExtAc = view == null
                ? null
                : view.GetExtension(RewardListGoodViewAutoClicker.Ext);
            return new AutoClickerViewDataFromReward(rewards, viewExtAc, GetRealPurchase() == null);
        }

        private class PurchaseAction : Sh.PurchaseAction
        {
            private readonly RewardListGoodEntity _shopGood;

            public PurchaseAction(RewardListGoodEntity shopGood)
            {
                _shopGood = shopGood;
            }

            public override void SendPurchaseToServer()
            {
                // Only real-money goods are handed to the shop here; for others this step sends
                // nothing.
                var purchase = _shopGood.GetRealPurchase();
                if (purchase != null)
                {
                    _shopGood.GetShop().ProcessRealPurchaseGood(_shopGood, _shopGood.GetRealPurchase());
                }
            }

            public override void ApplyChangesAfterPurchase()
            {
                // Applies the inverse of the good's price as a delta to local resources, whether
                // or not a real purchase was made.
                Game.Instance.Location.OurResources.DeltaResources(_shopGood.GetPrice().Invert());
            }
        }
    }
}
