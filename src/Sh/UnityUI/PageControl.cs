using System;
using System.Collections.Generic;
using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// A row of tabs, each made from a prefab and keyed by its id; pressing a tab makes it the
    /// active one (the others inactive). Subclasses open the tab's page in OnTabPressed and may
    /// lay the tabs out in their own way through NextStartPosition.
    /// </summary>
    public class PageControl : MonoBehaviour
    {
        [SerializeField] protected Transform tabsParent;
        [SerializeField] protected Vector2 startTabPosition;
        /// <summary>
        /// The area the tab row sits in (subclasses centre the row within it).
        /// </summary>
        [SerializeField] protected RectTransform _parentContainer;

        protected readonly Dictionary<int, PageControlTab> tabs = new Dictionary<int, PageControlTab>();
        protected PageControlTab activeTab;

        /// <summary>
        /// Told of every pressed tab, after it became the active one.
        /// </summary>
        public Action<PageControlTab> clickDelegate;

        private Vector2 _firstTabPosition;

        protected virtual void Awake()
        {
            _firstTabPosition = startTabPosition;
        }

        public T AddTab<T>(int id, string title, T prefab) where T : PageControlTab
        {
            return AddTab(id, null, prefab, title);
        }

        public T AddTab<T>(int id, Sprite icon, T prefab, string title = null) where T : PageControlTab
        {
            T tab = Instantiate(prefab, tabsParent != null ? tabsParent : transform, false);
            tab.Init(this, id, title, icon);
            tab.GetComponent<RectTransform>().anchoredPosition = startTabPosition;
            startTabPosition = NextStartPosition(startTabPosition, tab);
            tabs[id] = tab;
            tab.SwitchActive(false);
            return tab;
        }

        public void SelectTab(int id)
        {
            PageControlTab tab;
            if (tabs.TryGetValue(id, out tab))
            {
                OnTabPressed(tab);
            }
        }

        internal void PressTab(PageControlTab tab)
        {
            OnTabPressed(tab);
        }

        protected virtual void OnTabPressed(PageControlTab tab)
        {
            if (activeTab != null && activeTab != tab)
            {
                activeTab.SwitchActive(false);
            }

            activeTab = tab;
            tab.SwitchActive(true);
            if (clickDelegate != null)
            {
                clickDelegate(tab);
            }
        }

        /// <summary>
        /// Where the tab after lastTab goes: by default right next to it.
        /// </summary>
        protected virtual Vector2 NextStartPosition(Vector2 currentPosition, PageControlTab lastTab)
        {
            return currentPosition + new Vector2(lastTab.GetComponent<RectTransform>().sizeDelta.x, 0);
        }

        protected void Clear()
        {
            foreach (PageControlTab tab in tabs.Values)
            {
                Destroy(tab.gameObject);
            }

            tabs.Clear();
            activeTab = null;
            startTabPosition = _firstTabPosition;
        }
    }
}
