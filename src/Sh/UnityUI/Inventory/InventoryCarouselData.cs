/*
 * Data for one inventory carousel cell: the stored item, its flags and its position index.
 * CurrentUnit stays settable so the carousel can retarget the cell.
 */
using Sh.Settings;
using Sh.Storage;
using Sh.Units;

namespace Sh.UnityUI.Inventory
{
    public class InventoryCarouselData
    {
        public readonly StoredItem Item;
        public readonly bool AllowDrag;
        public readonly bool FromStorage;
        public readonly InventoryItemIndex Index;
        
        public InventoryCarouselData(StoredItem item, Unit unit, bool allowDrag, bool fromStorage, int index)
        {
            Item = item;
            CurrentUnit = unit;
            AllowDrag = allowDrag;
            FromStorage = fromStorage;
            Index = new InventoryItemIndex(index);
        }

        public Unit CurrentUnit { get; set; }

        /// <summary>
        /// Equality and hash use only the index number. For example, two entries at index 3 are
        /// equal whatever their item, unit or flags.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var data = obj as InventoryCarouselData;
            return data != null && data.Index.Index == this.Index.Index;
        }
        
        public override int GetHashCode()
        {
            return Index.Index;
        }
    }

    public class InventoryItemIndex
    {
        public readonly int Index;

        public InventoryItemIndex(int index)
        {
            Index = index;
        }
    }
}
