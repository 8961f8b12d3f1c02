using Sh.Settings;
using Sh.ServerInteraction;

namespace Sh.Storage
{
    /// <summary>
    /// Items made outside the storage (rewards, previews, items to add): they have no slot until
    /// the storage takes them.
    /// </summary>
    public static class StoredItemFactory
    {
        public static StoredEquipment CreateEquipmentCandidate(this EquipmentEntry entry, int count)
        {
            return new StoredEquipment(entry, StoredItemIndex.Invalid, count);
        }

        public static StoredChest CreateChestCandidate(Chest chest, int count)
        {
            return new StoredChest(chest, StoredItemIndex.Invalid, count);
        }

        public static StoredCraftPiece CreateCraftPieceCandidate(CraftPiece craftPiece, int count)
        {
            return new StoredCraftPiece(craftPiece, StoredItemIndex.Invalid, count);
        }

        public static StoredEquipmentView CreateEquipmentViewCandidate(EquipmentView view, int count = 1)
        {
            return new StoredEquipmentView(view, StoredItemIndex.Invalid, count);
        }

        public static StoredGemstone CreateGemstoneCandidate(this GemstoneEntry gemstone, int count)
        {
            return new StoredGemstone(gemstone, StoredItemIndex.Invalid, count);
        }

        public static StoredRune CreateRuneCandidate(Rune rune, int count = 1)
        {
            return new StoredRune(rune, StoredItemIndex.Invalid, count);
        }

        /// <summary>
        /// An item of the same kind, slot and count, so the storage can stack or reindex it
        /// without touching the original.
        /// </summary>
        public static StoredItem CreateCopy(StoredItem item)
        {
            StoredItem copy;
            if (item is StoredEquipment equipment)
                copy = new StoredEquipment(equipment.Entry, item.Index, item.Count);
            else if (item is StoredChest chest)
                copy = new StoredChest(chest.Chest, item.Index, item.Count);
            else if (item is StoredCraftPiece craftPiece)
                copy = new StoredCraftPiece(craftPiece.Description, item.Index, item.Count);
            else if (item is StoredEquipmentView view)
                copy = new StoredEquipmentView(view.GetEquipmentView(), item.Index, item.Count);
            else if (item is StoredGemstone gemstone)
                copy = new StoredGemstone(gemstone.Entry, item.Index, item.Count);
            else if (item is StoredRune rune)
                copy = new StoredRune(rune.Description, item.Index, item.Count);
            else
                copy = item;
            return copy;
        }

        /// <summary>
        /// Equipment stacks only with exactly the same entry (item, tier, parameters, gems, rune).
        /// </summary>
        public static bool IsStackable(EquipmentEntry lhs, EquipmentEntry rhs)
        {
            return lhs != null && lhs.Equals(rhs);
        }
    }
}
