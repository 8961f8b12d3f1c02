/*
 * Keeps the current inventory tab and raises OnTabChanged whenever a tab is picked, whether by a
 * button or by the public Show methods. Switching the visible page is left to the subscribers.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Gemstones.PageTabs
{
    /// <summary>
    /// The inventory tabs of the gemstone panels (stones, dust, scrolls): shows one tab's page and
    /// tells the panel which tab is open.
    /// </summary>
    public class EnchantmentPageControl : MonoBehaviour
    {
        public enum InventoryTab
        {
            Gemstone,
            GemDust,
            GemScroll
        }

        [SerializeField] private Button _stonesButton;
        [SerializeField] private Button _dustButton;
        [SerializeField] private Button _scrollsButton;

        public event Action<InventoryTab> OnTabChanged;

        /// <summary>
        /// Before any pick this is Gemstone, the enum's first value and default.
        /// </summary>
        public InventoryTab Tab { get; private set; }

        private void Awake()
        {
            // Each button is optional. A missing button is simply not wired up, and its tab can
            // still be opened through the matching public method.
            if (_stonesButton != null) _stonesButton.onClick.AddListener(ShowStonesTab);
            if (_dustButton != null) _dustButton.onClick.AddListener(ShowDustTab);
            if (_scrollsButton != null) _scrollsButton.onClick.AddListener(ShowScrollsTab);
        }

        public void ShowStonesTab()
        {
            ShowTab(InventoryTab.Gemstone);
        }

        public void ShowDustTab()
        {
            ShowTab(InventoryTab.GemDust);
        }

        public void ShowScrollsTab()
        {
            ShowTab(InventoryTab.GemScroll);
        }

        private void ShowTab(InventoryTab tab)
        {
            Tab = tab;
            // The event fires even when the picked tab is already open, so subscribers get
            // notified again.
            if (OnTabChanged != null)
            {
                OnTabChanged(tab);
            }
        }
    }
}
