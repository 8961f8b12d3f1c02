/*
 * Shows the crusade shop as a lazily built list of goods categories, with a back button that calls
 * the callback given to Init. Start looks up the crusade shop and gives the lazy scroll one
 * factory per non-empty category; each factory creates and initializes a category view only when
 * the scroll asks for it.
 */
using Sh.Shop;
using Sh.UnityUI.Portal;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Crusade.Pages
{
    public class CrusadePageShop : SlidingDialogPage
    {
        [SerializeField] private LazyScrollRect _lazyScroll;
        [SerializeField] private PortalShopGoodsCategoryContent _categoryPrefab;

        private Action _onBackCallback;

        private CrusadeShop _shop;

        public void Init(Action onBackCallback)
        {
            _onBackCallback = onBackCallback;
        }

        public override string GetCaption()
        {
            return Localization.Get("LID.TourneyDialog.ShopPage.Caption");
        }

        public override bool HasInfoButton()
        {
            return false;
        }

        public override void HandleInfoButton(GameObject buttonObject)
        {
        }

        public override bool HasBackButton()
        {
            return true;
        }

        public override void HandleBackButton()
        {
            // With no callback set, the back button does nothing.
            if (_onBackCallback != null)
            {
                _onBackCallback();
            }
        }

        protected void Start()
        {
            _shop = ShopManager.GetShop<CrusadeShop>();
            _lazyScroll.SetFactoryMethods(GetFactoryMethods());
        }

        /// <summary>
        /// The Select is deferred, so categories are read when the lazy scroll enumerates the
        /// factories; each closure keeps its own category.
        /// </summary>
        private IEnumerable<LazyScrollRect.InstantiateAndInitElement> GetFactoryMethods()
        {
            return _shop
                .GetWrapper()
                .GetNotEmptyCategoriesList()
                .Select(category => new LazyScrollRect.InstantiateAndInitElement(() => CreateCategoryView(category)));
        }

        private PortalShopGoodsCategoryContent CreateCategoryView(AdditionalShopCategoryWrapper data)
        {
            var categoryView = Instantiate(_categoryPrefab);
            categoryView.Init(data);
            return categoryView;
        }
    }
}
