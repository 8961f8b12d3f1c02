/*
 * Wraps a Chest definition with a storage index and count, taking its name, icon, id and rarity
 * from the Chest. It always shows in the inventory as a stack and never counts as new. A click
 * opens the chest content dialog unless Opened is set.
 */
using System;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI;
using UnityEngine;

namespace Sh.Storage
{
    public class StoredChest : StoredItem
    {
        public StoredChest(Chest chest, StoredItemIndex index, int count) : base(index, count)
        {
            Chest = chest;
        }
        
        public Chest Chest { get; private set; }
        
        /// <summary>
        /// Set from outside; once it is true, OnClick no longer opens the content dialog.
        /// </summary>
        public bool Opened { get; set; }
        
        public override string GetName()
        {
            // Chest.Name is used as a localization key and is not shown directly.
            return Localization.Get(Chest.Name);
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
            return Chest.Icon;
        }

        public override int GetItemId()
        {
            return Chest.Id;
        }

        public override Rarity GetRarity()
        {
            return Chest.Rarity;
        }

        public override ItemEntry.Types.Type GetItemType()
        {
            return ItemEntry.Types.Type.CHEST_ITEM;
        }

        public override void OnClick(InventoryItem inventoryItem)
        {
            if (inventoryItem.StoredItem != null && Chest != null && !Opened)
            {
                ChestContentInfoDialog dialog = Main.Instance.GuiManager.ShowDialog<ChestContentInfoDialog>();
                // The dialog receives this stored chest together with the clicked slot's inventory
                // index.
                dialog.InitStoredChest(this, inventoryItem.InventoryItemIndex);
            }
        }

        public override bool ShouldDisplayAsStack()
        {
            return true;
        }

        public Sprite GetSmallIcon()
        {
            return Chest.GetSmallIcon();
        }
    }
}
