/*
 * Holds a rune's settings record directly rather than a server entry, so its name, icon, id and
 * rarity come straight from it with no lookup. Clicking the rune opens the rune info dialog, in
 * its unit form when the clicked slot carries a unit.
 */
using Sh.Settings;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs.ShareToChat;

namespace Sh.Storage
{
    /// <summary>
    /// A rune in the storage, stacked by rune.
    /// </summary>
    public class StoredRune : StoredItem
    {
        /// <summary>
        /// The count is required here, unlike in the rune candidate factory, which defaults it to
        /// one.
        /// </summary>
        public StoredRune(Rune rune, StoredItemIndex index, int count) : base(index, count)
        {
            Description = rune;
        }

        public Rune Description { get; private set; }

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

        public override ItemEntry.Types.Type GetItemType()
        {
            return ItemEntry.Types.Type.RUNE_ITEM;
        }

        public override void OnClick(InventoryItem inventoryItem)
        {
            // Nothing opens for an inventory slot that holds no stored item.
            if (inventoryItem.StoredItem == null)
                return;
            var dialog = Main.Instance.GuiManager.ShowDialog<RuneInfoDialog>();
            // A rune is never worn: shown with a unit (the unit dialog's storage) it may go into that unit's weapon.
            if (inventoryItem.Unit != null)
                dialog.InitWithUnit(this, inventoryItem.Unit, ShareToChatDialogButtons.All);
            else
                dialog.Init(this, ShareToChatDialogButtons.All);
        }

        /// <summary>
        /// Runes of one kind share a slot that is shown with its count.
        /// </summary>
        public override bool ShouldDisplayAsStack()
        {
            return true;
        }
    }
}
