using System.Collections.Generic;

namespace Sh.UnityUI
{
    /// <summary>
    /// Opens the info of an item cell. The unit dialog registers its equipment slots: an item
    /// worn by the shown unit is shown without the storage item's actions, and so is any item
    /// away from the player's own location.
    /// </summary>
    public static class UIItemInfoController
    {
        private static List<InventoryItem> _unitSlots = new List<InventoryItem>();

        public static void SetItemsList(List<InventoryItem> unitSlots)
        {
            _unitSlots = unitSlots ?? new List<InventoryItem>();
        }

        public static void ShowItemInfo(InventoryItem item)
        {
            var dialog = Main.Instance.GuiManager.ShowDialog<ItemsInfoDialog>();
            dialog.Init(item.StoredItem, _unitSlots.Contains(item), !Game.IsOurNormalLocation());
        }
    }
}
