/*
 * Wraps a craft piece description as a storage item, answering the inventory's name, icon, id and
 * rarity queries straight from that description. It is always shown in the inventory, drawn as a
 * stack and never flagged as new, and clicking it opens a craft piece info dialog.
 */
using Sh.Settings;
using static Sh.Settings.ItemEntry.Types;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using UnityEngine;

namespace Sh.Storage
{
    public class StoredCraftPiece : StoredItem
    {
        public StoredCraftPiece(CraftPiece craftPiece, StoredItemIndex index, int count) : base(index, count)
        {
            Description = craftPiece;
        }

        public CraftPiece Description { get; private set; }

        public override string GetName()
        {
            return Localization.Get(Description.Name);
        }

        public override bool ShouldBeShownInInventory()
        {
            return true;
        }

        public override bool IsNewItem()
        {
            return false;
        }

        protected override string GetIconName()
        {
            return Description.Icon;
        }

        public override int GetItemId()
        {
            return Description.Id;
        }

        public override Rarity GetRarity()
        {
            return Description.Rarity;
        }

        public override Type GetItemType()
        {
            return Type.CRAFT_PIECE_ITEM;
        }

        public override void OnClick(InventoryItem inventoryItem)
        {
            // Opens the dialog only when the clicked slot holds a stored item and a description is
            // set; otherwise the click does nothing.
            if (inventoryItem.StoredItem != null && Description != null)
            {
                var dialog = Main.Instance.GuiManager.ShowDialog<CraftPieceInfoDialog>();
                dialog.Init(this);
            }
        }

        public override bool ShouldDisplayAsStack()
        {
            return true;
        }
    }
}
