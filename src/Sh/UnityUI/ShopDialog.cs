/*
 * Runs the main shop dialog. Init wires the page control so that selecting a tab fills the
 * carousel with that category's sorted goods from the normal shop. Offer changes, dynamic-goods
 * changes and room-construction completion all end in a page-control refresh. The dialog puts its
 * own resource bars over itself and hides the main screen's bars while open. It holds an offers
 * lock for its whole lifetime, releasing it in OnDestroy along with the unsubscriptions. Hide
 * restores the main screen's resources and, when the location is in the shop state, exits that
 * state instead of hiding directly.
 */
using System;
using System.Linq;
using Sh.Offers;
using Sh.Rooms;
using Sh.ServerInteraction;
using Sh.Settings;
using UnityEngine;

namespace Sh.UnityUI
{
    public class ShopDialog : BaseDialog
    {
        [SerializeField]
        ShopGoodsPageControl _pageControl;
        [SerializeField]
        ShopCarousel _carousel;

        OffersLocker _offersLocker;

        public event Action<ShopCategoryTab> OnTabChanged;

        public override void BaseInit(GuiSystem.DialogsManager dialogsManager)
        {
            base.BaseInit(dialogsManager);

            _pageControl.Init(ShowCategory);
            NormalShop.DynamicGoodsChanged += OnDynamicGoodsChanged;
            // The lock is kept in a field so OnDestroy can unlock it; it is released only when the
            // dialog is destroyed.
            _offersLocker = Main.Instance.Session.Offers.LockOffers();
            Main.Instance.Session.Offers.OfferChanged.Add(OnOffersChanged);

            Game.Instance.Location.Rooms.OnRoomConstructionComplete += OnRoomsConstructionComplete;

            var resourcesBars = Main.Instance.AddResourceProgressBarsTo(transform, Game.Instance.Location.OurResources, ShouldHaveHorizontalScreenSafeFields());
            resourcesBars.SetAnimateProgressOnStart(false);
            resourcesBars.SetGridAnchoredPositionX(-20f);
            resourcesBars.MoveDiamondsToFirstGrid();
            if (Game.IsNotOurNormalLocation())
            {
                // Overrides the -20 offset set just above for locations other than our normal one.
                resourcesBars.SetGridAnchoredPositionX(-30f);
                resourcesBars.SetDiamondsButtonVisible(false);
            }
            // The dialog shows its own resource bars, so the main screen's copy is hidden while it
            // is open; Hide turns it back on.
            if (Main.Instance.ScreenManager.IsCurrentScreen<Screens.MainScreen>())
                Main.Instance.ScreenManager.GetScreen<Screens.MainScreen>().SetResourcesVisible(false);
        }

        public ShopCategoryTab GetCurrentTab()
        {
            return _pageControl.GetCurrentShopCategoryTab();
        }

        public ShopCategoryTab GetTab(CategoryType shopCategory)
        {
            return _pageControl.GetShopCategoryTab(shopCategory);
        }

        public override void Hide(bool immediate = false)
        {
            if (Main.Instance.ScreenManager.IsCurrentScreen<Screens.MainScreen>())
                Main.Instance.ScreenManager.GetScreen<Screens.MainScreen>().SetResourcesVisible(true);

            // When the location is in the shop state, that state's Exit is called and base.Hide is
            // not; base.Hide runs only otherwise.
            var mainScreenState = Game.Instance.Location.GetState() as LocationState.MainStateShop;
            if (mainScreenState != null)
            {
                mainScreenState.Exit();
            }
            else
            {
                base.Hide(immediate);
            }
        }

        public void OpenCategory(CategoryType category)
        {
            _pageControl.SelectTab((int)category);
        }

        public ShopGoodCommon GetShopGoodView(IShopGoodEntity shopGood)
        {
            // Only the diamond category's visible carousel items are searched. Any other tab
            // yields null, as does a good that is not currently visible. Matching is by id,
            // skipping items that hold no good.
            if (GetCurrentTab().CategoryType != CategoryType.DIAMOND_CATEGORY)
                return null;
            return _carousel.GetVisibleShopGoods().FirstOrDefault(shopGoodCommon => shopGoodCommon.Data.ShopGood != null && shopGoodCommon.Data.ShopGood.GetId()==shopGood.GetId());
        }

        public void ScrollTo(IShopGoodEntity shopGood)
        {
            _carousel.ScrollTo(shopGood);
        }

        void ShowCategory(ShopCategoryTab categoryTab)
        {
            if (categoryTab.CategoryType == CategoryType.DIAMOND_CATEGORY)
                StatisticsCommands.SendCommonStatistics(ClientStatisticsType.DIAMONDS_TAB_OPENED);
            // The carousel is re-initialised with the category's sorted goods on every tab
            // selection.
            _carousel.Init(ShopManager.GetShop<NormalShop>().GetSortedGoodsFromCategory(categoryTab.CategoryType));

            if (OnTabChanged != null) OnTabChanged(categoryTab);
        }

        void OnDestroy()
        {
            NormalShop.DynamicGoodsChanged -= OnDynamicGoodsChanged;
            Main.Instance.Session.Offers.OfferChanged.Remove(OnOffersChanged);
            _offersLocker.Unlock();
            // Game.Instance may already be gone at teardown, so the room event is unsubscribed
            // only when it exists.
            if (Game.Instance != null)
                Game.Instance.Location.Rooms.OnRoomConstructionComplete -= OnRoomsConstructionComplete;
        }

        void OnOffersChanged()
        {
            Refresh();
        }

        void OnDynamicGoodsChanged()
        {
            Refresh();
        }

        void OnRoomsConstructionComplete(RoomBase room)
        {
            Refresh();
        }

        public void Refresh()
        {
            // Shared target of the offer, dynamic-goods and room-construction handlers.
            _pageControl.Refresh();
        }

        public override bool ShouldCloseChat()
        {
            return true;
        }
    }
}
