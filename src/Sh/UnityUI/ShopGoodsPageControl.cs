/*
 * Builds the shop's row of category tabs on top of PageControl. Init reads the last opened
 * category from account storage. RefreshCategories then adds one tab for each category that has
 * goods in the normal shop, opening the saved one or falling back to the first tab. A tab press
 * syncs the active states and new-goods counts, redraws the two bottom border strips around the
 * active tab, saves the category and passes the tab to the delegate given to Init. While enabled,
 * the control listens to shop cooldown events to keep the chest tab's counter current.
 */
namespace Sh.UnityUI
{
    using System.Linq;

    using Sh.Settings;
    using Sh.UI;

    using UnityEngine;
    using UnityEngine.UI;

    public class ShopGoodsPageControl : PageControl
    {
        /// <summary>
        /// Called with the pressed tab on every tab press so the caller can show that category's
        /// goods. It must be set through Init before any tab is pressed.
        /// </summary>
        public delegate void ShowCategoryDelegate(ShopCategoryTab categoryTab);

        [SerializeField]
        private ShopCategoryTab _defaultTabPrefab;

        [SerializeField]
        private ShopCategoryTab _diamondsTabPrefab;

        [SerializeField]
        private Sprite _deaultBottomSprite;

        [SerializeField]
        private Sprite _diamondsBottomSprite;

        /// <summary>
        /// BottomLeft and BottomRight are the strips drawn to the left and right of the active tab;
        /// ChangeBordersByActiveTab resizes and moves them.
        /// </summary>
        public RectTransform BottomLeft;

        public RectTransform BottomRight;

        private ShowCategoryDelegate _showCategory;

        /// <summary>
        /// Storage key for the last opened category; Init falls back to ECONOMY_CATEGORY when
        /// nothing is stored.
        /// </summary>
        private static readonly string LastCategoryPrefsKey = "lastShopCategory";

        public void Init(ShowCategoryDelegate showCategory)
        {
            _showCategory = showCategory;

            var lastCategory = SharedData.AccountDependent.LoadEnum<CategoryType>(LastCategoryPrefsKey, CategoryType.ECONOMY_CATEGORY);

            RefreshCategories(lastCategory);
        }

        private void RefreshCategories(CategoryType categoryToOpen)
        {
            // hasActiveOne records whether the saved category got a tab, and firstCategoryTab is
            // the fallback when it did not.
            bool hasActiveOne = false;
            ShopCategoryTab firstCategoryTab = null;

            foreach (var category in DataHelper.Shop.CategoriesList)
            {
                CategoryType categoryType = category.Type;
                // Categories with no sorted goods get no tab, so tabs can hold fewer entries than
                // CategoriesList.
                if (ShopManager.GetShop<NormalShop>().GetSortedGoodsFromCategory(categoryType).Count == 0)
                {
                    continue;
                }

                // The tab key is the category cast to int, and OnTabPressed casts it back to
                // CategoryType. The diamond category uses its own prefab.
                var tab = this.AddTab<ShopCategoryTab>((int)categoryType, null, categoryType == CategoryType.DIAMOND_CATEGORY ? _diamondsTabPrefab : _defaultTabPrefab);
                tab.gameObject.name = $"ShopCategory_{categoryType}";
                tab.SetIdentifierData(categoryType);
                tab.SetName(Localization.Get(category.Name));
                tab.CategoryType = categoryType;
                tab.SetNewGoodsCount(ShopManager.NewGoods.CountInCategory(categoryType));
                tab.SwitchActive(false);

                var isCategoryToOpen = categoryToOpen == categoryType;
                hasActiveOne = hasActiveOne || isCategoryToOpen;

                if (firstCategoryTab == null)
                {
                    firstCategoryTab = tab;
                }

                // The saved category is opened inside the loop, so OnTabPressed sees only the tabs
                // added so far. Later tabs stay consistent because each starts with
                // SwitchActive(false).
                if (!isCategoryToOpen)
                {
                    continue;
                }

                tab.SwitchActive(true);
                OnTabPressed(tab);
            }

            // Nothing was opened set first tab
            if (activeTab == null && firstCategoryTab != null)
            {
                firstCategoryTab.SwitchActive(true);
                OnTabPressed(firstCategoryTab);
            }

            // Borders are recomputed after centering because they are derived from tab local
            // positions, which MoveTabsToCenter shifts.
            MoveTabsToCenter();

            ChangeBordersByActiveTab(activeTab as ShopCategoryTab);

            // Force call OnTabPressed in case first initialization came here
            if (!hasActiveOne && tabs.Keys.Count > 0)
            {
                // When the saved category got no tab, the first key in tabs is also passed to
                // SelectTab.
                SelectTab(tabs.Keys.First());
            }

            // Called with null because the freshly created chest tab needs its counter filled
            // before any cooldown event arrives.
            UpdatePeriodicChestsCounter(null);
        }

        private void ChangeBordersByActiveTab(ShopCategoryTab tab)
        {
            RectTransform tabRect = tab.GetComponent<RectTransform>();

            // Example: on a 1920-wide canvas with a 300-wide tab at x 600, the left strip is 600
            // wide starting at 0. The right strip starts at 900 and gets a width of 1920 - 600 +
            // 300 = 1620.
            BottomLeft.sizeDelta = new Vector2(tabRect.localPosition.x, BottomLeft.sizeDelta.y);
            BottomLeft.anchoredPosition = new Vector2(0, BottomLeft.anchoredPosition.y);

            BottomRight.sizeDelta = new Vector2(UIUtils.MainCanvas.gameObject.GetComponent<RectTransform>().sizeDelta.x - tabRect.localPosition.x + tabRect.sizeDelta.x, BottomRight.sizeDelta.y);
            BottomRight.anchoredPosition = new Vector2(tabRect.localPosition.x + tabRect.sizeDelta.x, BottomRight.anchoredPosition.y);

            // The diamond category gets its own border sprite, and every other category uses the
            // default one.
            SetBordersSprite(tab.CategoryType == CategoryType.DIAMOND_CATEGORY ? _diamondsBottomSprite : _deaultBottomSprite);
        }

        private void SetBordersSprite(Sprite borderSprite)
        {
            BottomLeft.gameObject.GetComponent<Image>().sprite = borderSprite;
            BottomRight.gameObject.GetComponent<Image>().sprite = borderSprite;
        }

        private void MoveTabsToCenter()
        {
            // Every tab is shifted by half the gap between the container width and
            // startTabPosition.x. For example, a 1800-wide container with startTabPosition.x at
            // 1200 moves each tab 300 to the right.
            var delta = _parentContainer.rect.width - startTabPosition.x;
            delta /= 2;

            foreach (var pair in tabs)
            {
                RectTransform tabRectTransform = pair.Value.GetComponent<RectTransform>();
                tabRectTransform.localPosition = new Vector3(tabRectTransform.localPosition.x + delta,
                                                         tabRectTransform.localPosition.y,
                                                         tabRectTransform.localPosition.z);

            }
        }

        /// <summary>
        /// Base handling runs first. Then the tab whose identifier equals the pressed tab's becomes
        /// active and all others inactive, and each tab's new-goods count is refreshed from its
        /// key.
        /// </summary>
        protected override void OnTabPressed(PageControlTab tab)
        {
            base.OnTabPressed(tab);

            foreach (var pair in tabs)
            {
                var shopTab = pair.Value as ShopCategoryTab;

                var isActive = pair.Value.GetIdentifierData() == tab.GetIdentifierData();
                shopTab.SwitchActive(isActive);
                shopTab.SetNewGoodsCount(ShopManager.NewGoods.CountInCategory((CategoryType)pair.Key));
            }

            ChangeBordersByActiveTab(tab as ShopCategoryTab);

            var categoryType = (CategoryType)tab.GetIdentifierData();
            // Saving here lets Init reopen this category the next time the control is built.
            SharedData.AccountDependent.SaveEnum(LastCategoryPrefsKey, categoryType);
            _showCategory(tab as ShopCategoryTab);
        }

        public ShopCategoryTab GetCurrentShopCategoryTab()
        {
            // LINQ First throws when no tab is marked Active, so this needs a built tab row with
            // one active tab.
            return tabs.First(element => (element.Value as ShopCategoryTab).Active == true).Value as ShopCategoryTab;
        }
        public ShopCategoryTab GetShopCategoryTab(CategoryType shopCategory)
        {
            // Also throws through First when the given category has no tab, for example because
            // that category has no goods.
            return tabs.First(element => (element.Value as ShopCategoryTab).CategoryType == shopCategory).Value as ShopCategoryTab;
        }

        protected override Vector2 NextStartPosition(Vector2 currentPosition, PageControlTab lastTab)
        {
            RectTransform rect = lastTab.GetComponent<RectTransform>();
            // Tabs are laid out left to right with a 23-unit gap. A 300-wide tab starting at x 0
            // puts the next start at x 323.
            return currentPosition + new Vector2(rect.sizeDelta.x + 23f, 0);
        }


        public void Refresh()
        {
            // The current category is read before Clear because Clear removes the tabs it is read
            // from.
            CategoryType lastCategory = GetCurrentShopCategoryTab().CategoryType;

            Clear();
            RefreshCategories(lastCategory);
        }

        #region Visible items

        /// <summary>
        /// Subscribes to shop-wide cooldown events and to the OnCooldownChanged event of the first
        /// AdsChest good. OnDisable looks that good up with the same predicate to unsubscribe.
        /// </summary>
        void OnEnable()
        {
            var normalShop = ShopManager.GetShop<NormalShop>();

            normalShop.Events.OnCooldownChanged += UpdatePeriodicChestsCounter;
            normalShop.Events.OnCooldownEnded += UpdatePeriodicChestsCounter;

            // Update chests counter on periodic chest purchased event
            var periodicChestForUpdate = normalShop.GetFirstShopGood((item) =>
                   {
                       return item.GetShopGoodType() == ShopGoodContentType.AdsChest;
                   });
            if (periodicChestForUpdate != null)
            {
                var shopGoodEntity = periodicChestForUpdate as AdsChestGoodEntity;
                shopGoodEntity.OnCooldownChanged += UpdatePeriodicChestsCounter;
            }

            UpdatePeriodicChestsCounter(null);
        }

        void OnDisable()
        {
            var normalShop = ShopManager.GetShop<NormalShop>();

            normalShop.Events.OnCooldownChanged -= UpdatePeriodicChestsCounter;
            normalShop.Events.OnCooldownEnded -= UpdatePeriodicChestsCounter;

            // Update chests counter on periodic chest purchased event
            var periodicChestForUpdate = normalShop.GetFirstShopGood((item) =>
                                                                {
                                                                    return item.GetShopGoodType() == ShopGoodContentType.AdsChest;
                                                                });
            if (periodicChestForUpdate != null)
            {
                var shopGoodEntity = periodicChestForUpdate as AdsChestGoodEntity;
                shopGoodEntity.OnCooldownChanged -= UpdatePeriodicChestsCounter;
            }
        }

        /// <summary>
        /// The counter is recomputed from the whole shop whatever good is passed, and direct calls
        /// pass null. Example: 2 available periodic chests plus 1 new AdsChest good shows 3. Only
        /// the first chest-category tab found is updated.
        /// </summary>
        private void UpdatePeriodicChestsCounter(IShopGoodEntity shopGood)
        {
            int chestsCanBeOpened = ShopManager.GetShop<NormalShop>().PeriodicChests.GetAvailablePeriodicChestsCount();
            int newChestsCount = ShopManager.GetShop<NormalShop>().GetShopGoods((item) =>
            {
                return item.GetShopGoodType() == ShopGoodContentType.AdsChest && item.IsNewGood();
            }).Count;
            foreach (var pair in tabs)
            {
                var tab = pair.Value as ShopCategoryTab;
                if (tab != null && tab.CategoryType == CategoryType.CHEST_CATEGORY)
                {
                    tab.ChestsToOpenCounter.SetCount(chestsCanBeOpened + newChestsCount);
                    break;
                }
            }
        }

        #endregion
    }
}
