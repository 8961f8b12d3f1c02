/*
 * Presents an amount of a gem dust resource as an inventory item. It has no storage slot (invalid
 * index) and no real item id (-1). Name, icon and rarity come from the resource description for
 * its type, with common as the fallback rarity, and clicking opens the gem info dialog centered on
 * screen.
 */
using Sh.Settings;
using static Sh.Settings.ItemEntry.Types;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs.Gemstones;
using Sh.UnityUI.Dialogs.Gemstones.ItemInfo;
using Sh.UnityUI.Dialogs.ShareToChat;
using Sh.UnityUI.GuiSystem;

namespace Sh.Storage
{
    public class StoredGemDust : StoredItem
    {
        /// <summary>
        /// The index is always invalid, so this item never points at a storage slot; only the
        /// resource type and count are carried.
        /// </summary>
        public StoredGemDust(ResourceType type, int count) : base(StoredItemIndex.Invalid, count)
        {
            Type = type;
        }

        public ResourceType Type { get; private set; }

        public override string GetName()
        {
            return Localization.Get(DataHelper.GetResourceDescription(Type).Name);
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
            return DataHelper.GetResourceDescription(Type).Icon;
        }

        public override int GetItemId()
        {
            return -1;
        }

        public override Rarity GetRarity()
        {
            return DataHelper.GetResourceRarity(Type) ?? Rarity.COMMON;
        }

        public override Type GetItemType()
        {
            // Fully qualified because inside this class the name Type refers to the ResourceType
            // property.
            return Sh.Settings.ItemEntry.Types.Type.FAKE_GEM_DUST;
        }

        public override void OnClick(InventoryItem inventoryItem)
        {
            var dialog = Main.Instance.GuiManager.ShowDialog<GemItemInfoDialog>();
            dialog.Init(new GemDustData(this), ShareToChatDialogButtons.All);
            dialog.ShowOnCenter();
        }

        public override bool ShouldDisplayAsStack()
        {
            return true;
        }
    }
}
