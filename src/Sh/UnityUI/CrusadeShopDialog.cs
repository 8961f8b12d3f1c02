/*
 * Builds the crusade shop grid, listing spells or mercenaries under category headers in rows of
 * four, and keeps a diamond counter in step with the crusade's resources. Init must run first: it
 * stores the crusade entity manager that every other method reads and subscribes to its resource
 * changes, which OnDestroy undoes. ShowSpells and ShowMercenaries clear the container and rebuild
 * it from the shop settings, matching each settings entry to the shop's live item by id. Clicking
 * a mercenary opens an info dialog and moves the diamond panel onto it; clicking a spell opens a
 * tooltip whose purchase button checks diamonds, shows the wait overlay and rebuilds the spell
 * list once the purchase completes.
 */
using Sh.Checkers;
using Sh.Crusade;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI.ProgressBars;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class CrusadeShopDialog : BaseDialog
    {
        [SerializeField] private CrusadeShopItem _itemPrefab;
        [SerializeField] private GameObject _emptyItemPrefab;
        [SerializeField] private CrusadeShopCategoryItem _categoryItemPrefab;
        [SerializeField] private GameObject _rowItemPrefab;

        [SerializeField] private RectTransform _container;
        [SerializeField] private GameObject _waitContent;

        [SerializeField] private Text _title;

        [SerializeField] private ResourceProgressBar _diamonds;

        /// <summary>
        /// Row width: a row counts as full at this many children, and FillRowWithEmptyItems pads
        /// the last row of each category up to it.
        /// </summary>
        private const int _itemsPerRow = 4;

        /// <summary>
        /// Set by Init and null until then, which OnDestroy checks before unsubscribing.
        /// </summary>
        private CrusadeEntityManager _crusade;

        public void Init(CrusadeEntityManager crusade)
        {
            _crusade = crusade;
            _crusade.ResourceChanged += OnResourceChanged;
            // Pushes the current diamond count once, so the counter is right before any change
            // event arrives.
            OnResourceChanged(ResourceType.DIAMOND, _crusade.GetResource(ResourceType.DIAMOND));
        }

        private void OnDestroy()
        {
            if (_crusade != null)
            {
                _crusade.ResourceChanged -= OnResourceChanged;
            }
        }

        public void ShowSpells()
        {
            _title.text = Localization.Get(@"LID.Crusade.Category.Spells.Title");
            // Removes the previous listing, whether spells or mercenaries, before rebuilding.
            _container.DestroyChildren();
            var categories = _crusade.Shop.GetSpellShopSettings().CategoriesList;
            foreach (var category in categories)
            {
                // Each category header is added to the container first; its rows are parented only
                // once filled, so they follow the header in sibling order.
                var item = UnityEngine.Object.Instantiate(_categoryItemPrefab);
                item.gameObject.SetActive(true);
                item.transform.SetParent(_container);
                // SetParent keeps the world transform by default, so the local scale is reset to
                // one after each reparenting.
                item.transform.localScale = Vector3.one;

                item.Init(category.CategoryName);

                var row = CreateRow();
                foreach (var spellEntry in category.SpellsList)
                {
                    // Settings entries with no matching shop item are logged and skipped, so they
                    // take no cell in the row.
                    if (!_crusade.Shop.Spells.ContainsKey(spellEntry.Id))
                    {
                        Sh.Utils.Log.Logger.Warning("No matching spellItem for setting slotId = " + spellEntry.Id);
                        continue;
                    }
                    var spellItem = _crusade.Shop.Spells[spellEntry.Id];
                    // A row is attached and replaced once it already has four items; for example,
                    // six spells give one row of four and a second row of two.
                    if (row.transform.childCount >= _itemsPerRow)
                    {
                        row.transform.SetParent(_container);
                        row.transform.localScale = Vector3.one;
                        row = CreateRow();
                    }
                    var shopItemPanel = UnityEngine.Object.Instantiate(_itemPrefab);
                    shopItemPanel.gameObject.SetActive(true);
                    shopItemPanel.transform.SetParent(row.transform);
                    shopItemPanel.transform.localScale = Vector3.one;

                    shopItemPanel.InitSpell(_crusade, spellItem, () => SpellClicked(spellItem));
                }
                // The last row is padded and attached even when no entry matched, in which case it
                // holds four empty cells.
                FillRowWithEmptyItems(row.transform);
                row.transform.SetParent(_container);
                row.transform.localScale = Vector3.one;
            }
        }

        public void ShowMercenaries()
        {
            _title.text = Localization.Get(@"LID.Crusade.Category.Mercenaries.Title");
            _container.DestroyChildren();

            var categories = _crusade.Shop.GetMercenaryShopSettings().CategoriesList;
            foreach (var category in categories)
            {
                var item = UnityEngine.Object.Instantiate(_categoryItemPrefab);
                item.gameObject.SetActive(true);
                item.transform.SetParent(_container);
                item.transform.localScale = Vector3.one;

                item.Init(category.CategoryName);

                var row = CreateRow();
                // Same row layout as ShowSpells, keyed by slot id in the shop's mercenary table.
                foreach (var mercEntry in category.SlotsList)
                {
                    if (!_crusade.Shop.Mercenaries.ContainsKey(mercEntry.SlotId))
                    {
                        Sh.Utils.Log.Logger.Warning("No matching mercenaryEntry for setting slotId = " + mercEntry.SlotId);
                        continue;
                    }
                    var merc = _crusade.Shop.Mercenaries[mercEntry.SlotId];
                    if (row.transform.childCount >= _itemsPerRow)
                    {
                        row.transform.SetParent(_container);
                        row.transform.localScale = Vector3.one;
                        row = CreateRow();
                    }
                    var shopItemPanel = UnityEngine.Object.Instantiate(_itemPrefab);
                    shopItemPanel.gameObject.SetActive(true);
                    shopItemPanel.transform.SetParent(row.transform);
                    shopItemPanel.transform.localScale = Vector3.one;

                    shopItemPanel.InitMercenary(_crusade, merc, () => MercClicked(merc));
                }
                FillRowWithEmptyItems(row.transform);
                row.transform.SetParent(_container);
                row.transform.localScale = Vector3.one;
            }
        }

        private void FillRowWithEmptyItems(Transform rowItem)
        {
            // Number of missing cells: a row with 2 items gets 2 empties, a full row gets none.
            var n = _itemsPerRow - rowItem.transform.childCount;
            for (int i = 0; i < n; i++)
            {
                var emptyItem = UnityEngine.Object.Instantiate(_emptyItemPrefab);
                emptyItem.gameObject.SetActive(true);
                emptyItem.transform.SetParent(rowItem.transform);
                emptyItem.transform.localScale = Vector3.one;
            }
        }

        private void MercClicked(CrusadeMercenaryShopItem shopItem)
        {
            // The diamond panel is moved under the info dialog so it stays visible there;
            // DockResourcesPanelToDialog brings it back to this dialog.
            var dlg = Main.Instance.GuiManager.ShowDialog<CrusadeMercenaryInfoDialog>();
            DockResourcesPanelTo(dlg.transform);
            dlg.Init(_crusade, shopItem, this);
        }

        public void DockResourcesPanelToDialog()
        {
            DockResourcesPanelTo(transform);
        }

        private void DockResourcesPanelTo(Transform parent)
        {
            _diamonds.transform.SetParent(parent);
            // Resets the position relative to the new parent's anchors after the move.
            _diamonds.transform.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        }

        private void SpellClicked(CrusadeSpellShopItem shopItem)
        {
            var tooltip = Main.Instance.GuiManager.ShowTooltip<Sh.UnityUI.Dialogs.SpellFactories.SpellFactoryInfoTooltip>(this, Vector3.zero);

            // Defaults for a spell the player has not bought: zero owned and grade 1.
            int currentCount = 0;
            int grade = 1;

            var spell = _crusade.Spells.GetPurchasedSpell(shopItem.SpellId);
            if (spell != null)
            {
                currentCount = spell.Count;
                grade = spell.Grade;
            }
            else
            {
                // For an unbought spell the grade comes from the settings grade whose Throne
                // equals the crusade's throne level; with no match it stays 1.
                var g = DataHelper.Crusade.GetSpell(shopItem.SpellId).GradesList.FirstOrDefault(x => _crusade.ThroneLevel == x.Throne);
                if (g != null)
                {
                    grade = g.Grade_;
                }
            }

            // The last argument tells the tooltip whether the item is still for sale.
            tooltip.Init(shopItem, currentCount, grade, !shopItem.IsSoldOut());

            var purchaseButton = tooltip.GetPurchaseButton();
            purchaseButton.SetHandler(() =>
            {
                var priceInDiamonds = shopItem.GetPriceInDiamonds();
                // Only items with a diamond price are checked; a free item goes straight to
                // purchase. When the check fails the checker shows its own dialog and the purchase
                // stops here.
                if (priceInDiamonds > 0)
                {
                    var hasEnoughResourcesCheckerCase = CheckerCaseFactory.CreateForHasEnoughResources(_crusade,
                        new ResourcesCollection(ResourceType.DIAMOND, priceInDiamonds), null);
                    if (!ComplexChecker.CheckAndShowDialog(hasEnoughResourcesCheckerCase, () => { }))
                    {
                        return;
                    }
                }

                tooltip.Hide();
                // The wait overlay stays on until the shop's purchase callback runs, which also
                // rebuilds the spell grid with fresh data.
                SetPurchaseState(true);
                _crusade.Shop.BuySpell(shopItem, () =>
                {
                    SetPurchaseState(false);
                    ShowSpells();
                });
            });

            // Moves the diamond panel to the end of its parent's children, so UI drawing order
            // puts it over its siblings.
            _diamonds.transform.SetAsLastSibling();
        }

        private GameObject CreateRow()
        {
            // The row is returned unparented; callers attach it to the container once it is
            // filled.
            var item = UnityEngine.Object.Instantiate(_rowItemPrefab);
            item.gameObject.SetActive(true);
            return item;
        }

        public void SetPurchaseState(bool isPurchasing)
        {
            _waitContent.SetActive(isPurchasing);
        }

        private void OnResourceChanged(ResourceType resType, int value)
        {
            // The resource type is not checked, and the same value is passed as both arguments of
            // the progress bar.
            _diamonds.SetProgress(value, value);
        }

        public void DiamondsClicked()
        {
            _crusade.OpenShop(null);
        }
    }
}
