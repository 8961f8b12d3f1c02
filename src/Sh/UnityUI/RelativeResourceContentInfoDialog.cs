/*
 * Sells a resource for diamonds in three packs: 10% or 50% of its storage maximum, or whatever
 * fills storage. Init binds the shop entity and good and sets up the three ChestPack views. Each
 * view's UpdateView recomputes its amount, diamond price and active state from the current and
 * maximum amounts. A click on an inactive pack shows a storage-capacity message; an active pack
 * completes the purchase through the entity, applies the resource and diamond changes locally,
 * starts a flight animation, then closes or refreshes. Resource-change events for the same type
 * keep the packs current while the dialog exists.
 */
using System;
using Sh.Settings;
using Sh.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class RelativeResourceContentInfoDialog : BaseDialogWithResources
    {
        [SerializeField]
        private Image _chestIcon;

        [SerializeField]
        private ChestPack _smallChestPacks;

        [SerializeField]
        private ChestPack _middleChestPacks;

        [SerializeField]
        private ChestPack _largeChestPacks;

        [SerializeField]
        private RectTransform _resourcesContainer;

        private RelativeResourceGoodEntity _resourceGoodEntity;
        private RelativeResourceGood _resourceShopGood;

        public override void BaseInit(GuiSystem.DialogsManager manager)
        {
            ShowResources();
            // Subscribed here and removed in OnDestroy, so the pack views refresh whenever the
            // shown resource changes elsewhere.
            Game.Instance.Location.OurResources.OnResourceChanged += OnResourceChangedHandler;
            
            base.BaseInit(manager);
        }

        public void Init(RelativeResourceGoodEntity entity, RelativeResourceGood resourceGood)
        {
            _resourceGoodEntity = entity;
            _resourceShopGood = resourceGood;
            _chestIcon.sprite = Main.Instance.ResourcesManager.Icons.Get(resourceGood.Icon);
            _smallChestPacks.Init(resourceGood.ResourceType, RelativeResourceGood.Types.Percentage.TEN);
            _middleChestPacks.Init(resourceGood.ResourceType, RelativeResourceGood.Types.Percentage.HALF);
            _largeChestPacks.Init(resourceGood.ResourceType, RelativeResourceGood.Types.Percentage.FULL);
            
            // Focuses the resource bar on this resource and makes it the first of its siblings,
            // which puts it first in layout and draw order.
            resources.FocusOnResource(resourceGood.ResourceType);
            resources.GetComponent<RectTransform>().SetAsFirstSibling();
        }

        private void ShowInsufficientCapacityMessage()
        {
            Room room = DataHelperShop.GetStorageRoomByResource(_resourceShopGood.ResourceType);
            // A resource with no storage room still gets the message, just with an empty room
            // name.
            string roomName = room != null ? Localization.Get(room.Name) : string.Empty;

            Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.ResourceChest.InsufficientStorageCapacity", roomName));
        }

        public void OnSmallPackClick()
        {
            // A pack is inactive when its amount would overflow storage, or, for the full pack,
            // when storage is already full.
            if (!_smallChestPacks.IsActive)
            {       
                ShowInsufficientCapacityMessage();
                return;
            }
            OnRecourcesBuyed(_smallChestPacks);
        }

        public void OnMiddlePackClien()
        {
            if (!_middleChestPacks.IsActive)
            {
                ShowInsufficientCapacityMessage();
                return;
            }
            
            OnRecourcesBuyed(_middleChestPacks);
        }

        public void OnLargePackClick()
        {
            if (!_largeChestPacks.IsActive)
            {
                ShowInsufficientCapacityMessage();
                return;
            }
            
            OnRecourcesBuyed(_largeChestPacks);
        }

        private void OnRecourcesBuyed(ChestPack chestPack)
        {
            // An amount of 0, such as 10% of a maximum below 10, is logged as an error and closes
            // the dialog.
            if (chestPack.ResourcesCountToAdd == 0)
            {
                Sh.Utils.Log.Logger.Error("Trying buy 0 resource");
                Hide(false);
                return;
            }
            
            // Both amounts are read before the purchase, so the cap check below uses pre-purchase
            // values.
            int before = Game.Instance.Location.OurResources.Current.Opt(_resourceShopGood.ResourceType, 0);
            int max = Game.Instance.Location.OurResources.Max.Opt(_resourceShopGood.ResourceType, 0);

            // If the entity refuses the purchase, nothing changes and the dialog stays open.
            if (!_resourceGoodEntity.TryCompletePurchase(chestPack.Percent, chestPack.ResourcesCountToAdd))
            {
                return;
            }

            Game.Instance.Location.OurResources.DeltaResources(_resourceShopGood.ResourceType, chestPack.ResourcesCountToAdd);
            // The diamond cost is computed with the same call, amount and throne room grade that
            // priced the pack's button.
            int diamonds = MoneyUtils.GetDiamondsToBuyResources(_resourceShopGood.ResourceType, chestPack.ResourcesCountToAdd, Main.Instance.Session.Owner.ThroneRoomGrade);
            Game.Instance.Location.OurResources.DeltaResources(ResourceType.DIAMOND, -1 * diamonds);
            // For example, with max 1000 and 600 before, the full pack's 400 reaches the cap and
            // closes the dialog. The 10% pack's 100 leaves room, so Init re-runs to refresh the
            // icon, packs and resource bar.
            if (before + chestPack.ResourcesCountToAdd >= max)
            {
                CollectedResourcesFlight.Start(chestPack.ButtonImage.gameObject, _resourceShopGood.ResourceType, chestPack.ResourcesCountToAdd, Game.Instance.GetMainScreen().transform.parent.parent.gameObject);
                Hide(false);
            } else
            {
                CollectedResourcesFlight.Start(chestPack.ButtonImage.gameObject, _resourceShopGood.ResourceType, chestPack.ResourcesCountToAdd, Game.Instance.GetMainScreen().transform.parent.parent.gameObject);
                Init(_resourceGoodEntity, _resourceShopGood);
            }
            
            _smallChestPacks.UpdateView();
            _middleChestPacks.UpdateView();
            _largeChestPacks.UpdateView();
        }

        private void OnResourceChangedHandler(ResourceType resource)
        {
            if (resource != _resourceShopGood.ResourceType)
            {
                return;
            }
            _smallChestPacks.UpdateView();
            _middleChestPacks.UpdateView();
            _largeChestPacks.UpdateView();
        }
        
        protected override void OnDestroy()
        {
            // Game.Instance can already be gone when the dialog is destroyed; in that case the
            // unsubscribe is skipped.
            if (Game.Instance != null)
            {
                Game.Instance.Location.OurResources.OnResourceChanged -= OnResourceChangedHandler;
            }

            base.OnDestroy();
        }

        public override bool ShouldCloseChat()
        {
            return true;
        }

        public override bool ShouldBeClosedByClickOutside()
        {
            return false;
        }

        public override Color BackgroundColor { get { return Palette.Dialog.Darker; } }

        /// <summary>
        /// Serialized UI references for one pack plus its computed state. Because this is a value
        /// type, the three pack fields are updated in place, while OnRecourcesBuyed gets a copy and
        /// only reads it.
        /// </summary>
        [Serializable]
        private struct ChestPack
        {
            public Text TitleText;
            public Text ResourcesCount;
            public Image ResourceImage;
            public Image ButtonImage;
            public PriceView PriceButton;

            public bool IsActive { get; private set; }
            public RelativeResourceGood.Types.Percentage Percent { get; private set; }
            public int ResourcesCountToAdd { get; private set; }
            private ResourceType _type;
            
            public void Init(ResourceType type, RelativeResourceGood.Types.Percentage percentage)
            {
                _type = type;
                Percent = percentage;
                ResourceImage.sprite = Main.Instance.SpriteStorages.ResourceIcons.GetGameResourceSprite(type);
                UpdateView();
            }

            public void UpdateView()
            {
                ResourcesCountToAdd = 0;
                float percentValue = GetPercentValue(Percent);
                // The title shows the percentage as a whole number in rich text, so HALF shows 50;
                // the full pack uses its own text with no number.
                string percent = string.Format("<size=44><color={1}>{0}</color></size>", (int)(percentValue * 100), Palette.HexString(Palette.Text.Common));
                TitleText.text = Percent != RelativeResourceGood.Types.Percentage.FULL
                    ? Localization.Get("LID.ResourceChest.Percents", percent)
                    : Localization.Get("LID.ResourceChest.PercentsFull");

                int current = Game.Instance.Location.OurResources.Current.Opt(_type, 0);
                int max = Game.Instance.Location.OurResources.Max.Opt(_type, 0);
                // Percent packs buy a truncated share of the maximum, whatever the current amount;
                // the full pack buys the remainder. For example, with max 1000 and current 300:
                // TEN buys 100, HALF 500 and FULL 700.
                ResourcesCountToAdd = Percent != RelativeResourceGood.Types.Percentage.FULL
                    ? (int)(max * percentValue)
                    : max - current;
                    
                ResourcesCount.text = string.Format("<size=44><color={1}>{0}</color></size>", StringUtils.FormatInt(ResourcesCountToAdd), Palette.HexString(Palette.Text.Common));
                int diamonds = 0;
                // No price is computed for a zero amount, so the button shows 0 diamonds.
                if (ResourcesCountToAdd > 0)
                {
                    diamonds = MoneyUtils.GetDiamondsToBuyResources(_type, ResourcesCountToAdd, Main.Instance.Session.Owner.ThroneRoomGrade);
                }
                PriceButton.Init(ResourceType.DIAMOND, diamonds, false, false, true);
                // A percent pack is active only if its amount fits. With current 600 and max 1000,
                // HALF's 500 would exceed the max and is inactive, while TEN's 100 stays active.
                // The full pack needs some room left.
                IsActive = Percent != RelativeResourceGood.Types.Percentage.FULL
                    ? ResourcesCountToAdd + current <= max
                    : ResourcesCountToAdd > 0;
                
                // Inactive packs are only greyed out here; the click handlers check IsActive and
                // show the capacity message.
                ButtonImage.material = !IsActive
                    ? Main.Instance.MaterialsCollection.DesaturateMaterial
                    : Main.Instance.MaterialsCollection.DefaultUIMaterial;
            }

            private static float GetPercentValue(RelativeResourceGood.Types.Percentage percentage)
            {
                switch(percentage)
                {
                    case RelativeResourceGood.Types.Percentage.TEN:
                        return 0.1f;
                    case RelativeResourceGood.Types.Percentage.HALF:
                        return 0.5f;
                    case RelativeResourceGood.Types.Percentage.FULL:
                        return 1f;
                    default:
                        return 0f;
                }
            }
        }
    }
}
