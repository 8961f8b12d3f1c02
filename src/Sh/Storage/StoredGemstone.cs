/*
 * Wraps a gemstone entry from the server together with the settings description, which is looked
 * up by the entry's gemstone id once, at construction. The level, the experience bar data and the
 * stat's icon, name and value are all worked out on each call from the entry's experience through
 * that description. Clicking the gemstone opens its info dialog, either in full or in short form.
 */
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs.ShareToChat;
using Sh.UnityUI.Dialogs.Gemstones;
using Sh.UnityUI.Dialogs.Gemstones.ItemInfo;

namespace Sh.Storage
{
    /// <summary>
    /// A gemstone in the storage: its kind and the experience it has gathered, which gives its
    /// level and the stat it adds.
    /// </summary>
    public class StoredGemstone : StoredItem
    {
        public StoredGemstone(GemstoneEntry entry, StoredItemIndex index, int count = 1) : base(index, count)
        {
            Entry = entry;
            Description = DataHelper.Gemstones.GetGemstone(entry.GemstoneId);
        }

        public GemstoneEntry Entry { get; private set; }

        public Settings.Gemstone Description { get; private set; }

        /// <summary>
        /// This is read anew on each access, so it follows the entry's experience, and every stat
        /// getter below goes through it.
        /// </summary>
        public Settings.Gemstone.Types.GemstoneLevel Level
        {
            get { return Description.GetGemstoneLevel(Entry.Experience); }
        }

        public DataHelperGemstones.GemstoneExperienceForRender GetExperienceForRender()
        {
            return Description.GetGemstoneExperienceForRender(Entry.Experience);
        }

        public string GetStatIcon()
        {
            return DataHelperGemstones.GetStatIcon(Level.Parameter);
        }

        public string GetStatName()
        {
            return DataHelperGemstones.GetStatName(Level.Parameter);
        }

        public int GetStatParametrValue()
        {
            // Math.Round uses banker's rounding by default, so a stat of 2.5 shows as 2 and one of
            // 3.5 shows as 4.
            return (int) System.Math.Round(Level.Parameter.Value);
        }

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
            return ItemEntry.Types.Type.GEM_STONE_ITEM;
        }

        public override void OnClick(InventoryItem inventoryItem)
        {
            // An inventory slot without a stored item has nothing to show.
            if (inventoryItem.StoredItem == null)
                return;
            Main.Instance.GuiManager.ShowDialog<GemItemInfoDialog>().Init(new GemstoneData(this), ShareToChatDialogButtons.All);
        }

        /// <summary>
        /// The info dialog without the experience bar (a gemstone shown as a reward).
        /// </summary>
        public GemItemInfoDialog ShowShortInfo()
        {
            // The dialog is returned so the caller can keep working with it after it is opened.
            GemItemInfoDialog dialog = Main.Instance.GuiManager.ShowDialog<GemItemInfoDialog>();
            dialog.Init(new GemstoneData(this) { ShouldShowShortInfo = true }, ShareToChatDialogButtons.All);
            return dialog;
        }

        /// <summary>
        /// Gemstones show as one slot with a count rather than one slot per gem.
        /// </summary>
        public override bool ShouldDisplayAsStack()
        {
            return true;
        }
    }
}
