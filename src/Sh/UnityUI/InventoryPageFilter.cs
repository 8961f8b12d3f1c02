using System;
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// The battle class tabs over the storage in the unit dialog: all items, or only those of the
    /// tank, ranger or mage class. Choosing a tab reports the class (null for all).
    /// </summary>
    public class InventoryPageFilter : MonoBehaviour
    {
        [SerializeField] private GameObject _tabs;
        [SerializeField] private Toggle _allTab;
        [SerializeField] private Toggle _tankTab;
        [SerializeField] private Toggle _rangerTab;
        [SerializeField] private Toggle _mageTab;

        public event Action<BattleClassType?> FilterChanged;

        private void Awake()
        {
            AddTab(_allTab, null);
            AddTab(_tankTab, BattleClassType.TANK);
            AddTab(_rangerTab, BattleClassType.RANGER);
            AddTab(_mageTab, BattleClassType.MAGE);
        }

        /// <summary>
        /// Hidden tabs filter nothing: hiding them goes back to all items.
        /// </summary>
        public void SwitchTabsVisible(bool visible)
        {
            _tabs.SetActive(visible);
            if (!visible)
            {
                _allTab.isOn = true;
            }
        }

        private void AddTab(Toggle tab, BattleClassType? type)
        {
            tab.onValueChanged.AddListener(isOn =>
            {
                if (isOn && FilterChanged != null)
                {
                    FilterChanged(type);
                }
            });
        }
    }
}
