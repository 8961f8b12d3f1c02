using System.Collections.Generic;
using Sh.Settings;
using Sh.Storage;
using Sh.UnityUI.Inventory;
using Sh.Units;
using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// The storage page of the unit dialog: the stored items shown in the inventory, filtered by
    /// the open tab (equipment type) and by the battle class filter, for the current unit.
    /// </summary>
    public class InventoryPageControl : MonoBehaviour
    {
        public enum InventoryTab
        {
            All,
            Weapon,
            Armor,
            Accessories
        }

        [SerializeField]
        private InventoryCarousel _carousel;

        private InventoryTab _tab = InventoryTab.All;
        private BattleClassType? _battleType;
        private Unit _unit;

        public void SetUnit(Unit unit)
        {
            _unit = unit;
            Refresh(true);
        }

        public void SetBattleTypeFilter(BattleClassType? type)
        {
            _battleType = type;
            Refresh(false);
        }

        public void ShowTab(InventoryTab tab)
        {
            _tab = tab;
            Refresh(false);
            _carousel.ScrollToTop();
        }

        private void Refresh(bool preservePosition)
        {
            var data = new List<InventoryCarouselData>();
            foreach (StoredItem item in Game.Instance.Location.Storage)
            {
                if (item.ShouldBeShownInInventory() && IsInTab(item) && IsOfBattleType(item))
                {
                    data.Add(new InventoryCarouselData(item, _unit, true, true, data.Count));
                }
            }
            _carousel.Init(data, preservePosition);
        }

        /// <summary>
        /// Items that are not equipment show only on the All tab.
        /// </summary>
        private bool IsInTab(StoredItem item)
        {
            if (_tab == InventoryTab.All)
                return true;
            var equipment = item as StoredEquipment;
            if (equipment == null)
                return false;
            switch (equipment.GetEquipmentType())
            {
                case EquipmentType.WEAPON_EQUIPMENT:
                    return _tab == InventoryTab.Weapon;
                case EquipmentType.ARMOR_EQUIPMENT:
                    return _tab == InventoryTab.Armor;
                case EquipmentType.SUPPLY_EQUIPMENT_1:
                case EquipmentType.SUPPLY_EQUIPMENT_2:
                case EquipmentType.SUPPLY_EQUIPMENT_3:
                    return _tab == InventoryTab.Accessories;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Equipment of another battle class is hidden while a filter is set; equipment without a
        /// class and other items always show.
        /// </summary>
        private bool IsOfBattleType(StoredItem item)
        {
            var equipment = item as StoredEquipment;
            return _battleType == null || equipment == null || !equipment.Description.HasBattleClass
                   || equipment.Description.BattleClass == _battleType.Value;
        }
    }
}
