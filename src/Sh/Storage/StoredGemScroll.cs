/*
 * Presents an amount of a gem scroll resource as an inventory item with no storage slot and an id
 * of -1, and reads the scroll's chance settings once at construction. Name, icon and rarity come
 * from the resource description for its type, with common as the fallback rarity. Clicking opens
 * the gem info dialog with scroll data, centered on screen.
 */
using Sh.Settings;
using static Sh.Settings.GemstoneSettings.Types;
using static Sh.Settings.ItemEntry.Types;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs.Gemstones;
using Sh.UnityUI.Dialogs.Gemstones.ItemInfo;
using Sh.UnityUI.Dialogs.ShareToChat;
using Sh.UnityUI.GuiSystem;

namespace Sh.Storage
{
    public class StoredGemScroll : StoredItem
    {
        private readonly ResourceType _type;

        public StoredGemScroll(ResourceType type, int count) : base(StoredItemIndex.Invalid, count)
        {
            _type = type;
            // The chance settings are looked up once here and never refreshed for this object.
            Chance = DataHelper.Gemstones.GetGemScrollChance(_type);
        }

        /// <summary>
        /// Read-only; the resource type is fixed at construction.
        /// </summary>
        public ResourceType Type
        {
            get { return _type; }
        }

        public ResourceGemScrollChance Chance { get; private set; }

        public override string GetName()
        {
            return Localization.Get(DataHelper.GetResourceDescription(_type).Name);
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
            return DataHelper.GetResourceDescription(_type).Icon;
        }

        public override int GetItemId()
        {
            return -1;
        }

        public override Rarity GetRarity()
        {
            return DataHelper.GetResourceRarity(_type) ?? Rarity.COMMON;
        }

        public override Type GetItemType()
        {
            // Fully qualified because inside this class the name Type refers to the ResourceType
            // property.
            return Sh.Settings.ItemEntry.Types.Type.FAKE_GEM_SCROLL;
        }

        public override void OnClick(InventoryItem inventoryItem)
        {
            var dialog = Main.Instance.GuiManager.ShowDialog<GemItemInfoDialog>();
            dialog.Init(new GemScrollData(this), ShareToChatDialogButtons.All);
            dialog.ShowOnCenter();
        }

        public override bool ShouldDisplayAsStack()
        {
            return true;
        }
    }
}
