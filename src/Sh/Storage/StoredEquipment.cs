/*
 * Represents one equipment item in storage, built from an EquipmentEntry plus the equipment and
 * tier descriptions looked up by the entry's ids. A custom tier taken from the entry's view, when
 * present, overrides the base tier for color and icon. A hash of the entry's serialized bytes
 * names a per-account SharedData key recording whether the player has reviewed the item; it is
 * loaded lazily on the first IsNewItem call and written by SetReviewed. ExtractRune and
 * RevertEquipmentView replace Entry with a rebuilt copy, and disenchanting goes through a
 * StoredEquipmentDisenchantable that holds a reference back to this object.
 */
using Sh.Restrictions;
using Sh.Settings;
using static Sh.Settings.ItemEntry.Types;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using UnityEngine;

namespace Sh.Storage
{
    public class StoredEquipment : StoredItem
    {
        private bool _isLoadedFromSharedData;

        private bool _isReviewed;

        private IMainStat _mainStat;

        private RestrictionsCollection _restrictions;

        private string _sharedDataReviewedItemName;

        /// <summary>
        /// Cached result of GetItemHashCode; null until it is first computed.
        /// </summary>
        private int? _hashCode;

        /// <summary>
        /// Tier derived from the entry's view, or null; when set it takes precedence over Tier for
        /// color and icon, and RevertEquipmentView clears it.
        /// </summary>
        private EquipmentTier _customTier;

        private readonly StoredEquipmentDisenchantable _disenchantable;

        public StoredEquipment(EquipmentEntry entry, StoredItemIndex index, int count) : base(index, count)
        {
            _disenchantable = new StoredEquipmentDisenchantable(this);
            Entry = entry;
            Description = DataHelper.EquipmentData.GetEquipment(entry.EquipmentId);
            Tier = DataHelper.EquipmentData.GetEquipmentTier(entry.TierId);
            _customTier = DataHelper.EquipmentData.TryExtractTierFromView(Description, Entry);
        }

        public EquipmentEntry Entry { get; private set; }

        public Equipment Description { get; private set; }

        public EquipmentTier Tier { get; private set; }

        private string SharedDataReviewedItemName
        {
            // Built once and cached; for example, a hash of 12345 gives the key
            // "reviewed_item_12345".
            get { return _sharedDataReviewedItemName ?? (_sharedDataReviewedItemName = string.Format("reviewed_item_{0}", GetItemHashCode())); }
        }

        public int LastSortOrder
        {
            get { return GetItemHashCode(); }
        }

        private int GetItemHashCode()
        {
            if (_hashCode != null)
            {
                return _hashCode.Value;
            }

            // Folds the bytes with a multiply-by-23-and-add scheme seeded with 17: for bytes {1,
            // 2} this gives 17*23+1 = 392, then 392*23+2 = 9018. Int arithmetic wraps on overflow
            // in the default unchecked context, so long entries still produce a value.
            _hashCode = 17;
            var bytes = Entry.ToByteArray();
            foreach (var @byte in bytes)
            {
                _hashCode = _hashCode * 23 + @byte;
            }

            // _hashCode is non-null at this point, so the 0 fallback is never taken.
            return _hashCode ?? 0;
        }

        public override bool HasColor()
        {
            // Checks the same tier that GetColor parses: the custom tier when present, otherwise
            // the base tier.
            return _customTier == null ? !string.IsNullOrEmpty(Tier.SkinColor) : !string.IsNullOrEmpty(_customTier.SkinColor);
        }

        public override Color GetColor()
        {
            return ExtractColor(_customTier ?? Tier);
        }

        private Color ExtractColor(EquipmentTier tier)
        {
            Color color;
            // SkinColor is parsed with a '#' prepended, and a value that fails to parse gives
            // white.
            return ColorUtility.TryParseHtmlString("#" + tier.SkinColor, out color) ? color : Color.white;
        }

        public override string GetName()
        {
            // The name always comes from the base tier, even when a custom tier supplies the icon
            // and color.
            return Localization.Get(Tier.Name);
        }

        public override bool ShouldBeShownInInventory()
        {
            return true;
        }

        public override bool IsNewItem()
        {
            TryLoadOccurrenceAndReviewedInfo();
            return !_isReviewed;
        }

        protected override string GetIconName()
        {
            return _customTier == null ? Tier.Icon : _customTier.Icon;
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
            return Type.EQUIPMENT_ITEM;
        }

        public override bool ShouldDisplayAsStack()
        {
            return true;
        }

        public override void OnClick(InventoryItem inventoryItem)
        {
            if (inventoryItem.StoredItem != null && Entry != null)
            {
                UIItemInfoController.ShowItemInfo(inventoryItem);
                // Marks the item as reviewed after showing its info, then refreshes the slot so
                // its reviewed state is redrawn.
                SetReviewed();
                inventoryItem.RefreshReviewedState();
            }
        }

        private void TryLoadOccurrenceAndReviewedInfo()
        {
            // With an invalid index nothing is loaded and _isReviewed keeps its current value. The
            // flag makes the shared-data lookup run at most once per object.
            if (Index == StoredItemIndex.Invalid || _isLoadedFromSharedData) return;
            _isLoadedFromSharedData = true;
            var reviewedValue = SharedData.AccountDependent.LoadString(SharedDataReviewedItemName, string.Empty);
            string[] valuesSplit;
            // The stored value must split on '_' into exactly two parts; anything else, including
            // a missing key, counts as unreviewed. For "0_1", which SetReviewed writes, only the
            // second part "1" is read, and any nonzero value means reviewed.
            if (string.IsNullOrEmpty(reviewedValue) || (valuesSplit = reviewedValue.Split('_')).Length != 2)
            {
                _isReviewed = false;
                return;
            }

            _isReviewed = int.Parse(valuesSplit[1]) != 0;
        }

        public void OnRemoveFromStorage()
        {
            // Removes this item's reviewed record, keyed by its entry hash, from account storage.
            SharedData.AccountDependent.Delete(SharedDataReviewedItemName);
        }

        public void SetReviewed()
        {
            if (Index != StoredItemIndex.Invalid && !_isReviewed)
            {
                _isReviewed = true;
                SharedData.AccountDependent.SaveString(SharedDataReviewedItemName, "0_1");
                // Also sets the loaded flag, so a later IsNewItem does not reload over the value
                // just written.
                _isLoadedFromSharedData = true;
            }
        }

        public EquipmentType GetEquipmentType()
        {
            return Description.Type;
        }

        public IMainStat GetMainStat()
        {
            // Computed on the first request and cached afterwards.
            return _mainStat ?? (_mainStat = DataHelper.MainStat.GetMainStat(this));
        }

        public RestrictionsCollection GetRestrictions()
        {
            if (_restrictions != null)
            {
                return _restrictions;
            }

            // Built on the first request from the entry's merged restrictions and reused
            // afterwards.
            _restrictions = new RestrictionsCollection(EquipmentRestrictionsHelper.GetMergedRestrictions(Entry));
            return _restrictions;
        }

        public bool HasCustomView()
        {
            return Entry.HasViewId || Description.HasViewId;
        }

        public int GetCustomViewId()
        {
            // A view fixed on the description takes precedence over one stored on the entry, and
            // in that case CanChangeCustomView returns false.
            if (Description.HasViewId)
            {
                return Description.ViewId;
            }

            return Entry.ViewId;
        }

        public bool CanChangeCustomView()
        {
            return !Description.HasViewId;
        }

        public void RevertEquipmentView()
        {
            // Only an entry-level view can be reverted; with a view fixed on the description, or
            // no view at all, nothing changes.
            if (!CanChangeCustomView() || !HasCustomView())
                return;

            _customTier = null;
            var equipmentId = Entry.EquipmentId;
            var tierId = Entry.TierId;
            var restrictionsList = Entry.RestrictionsList;
            var parametersList = Entry.ParametersList;
            // A null skin drops the entry's view, while all other fields, including the rune, are
            // copied into a new entry.
            int? customUnitSkin = null;
            var gemstonesList = Entry.GemstonesList;
            var gemstoneSlotsList = Entry.GemstoneSlotsList;
            int? runeId = Entry.HasRuneId ? Entry.RuneId : (int?) null;
            Entry = new EquipmentEntry(
                equipmentId,
                tierId,
                restrictionsList,
                parametersList,
                customUnitSkin,
                gemstonesList,
                gemstoneSlotsList,
                runeId,
                Entry.ApplyRuneResultsList);
        }

        public bool HasRune()
        {
            return Entry != null && Entry.HasRuneId;
        }

        public void ExtractRune()
        {
            var equipmentId = Entry.EquipmentId;
            var tierId = Entry.TierId;
            var restrictionsList = Entry.RestrictionsList;
            var parametersList = Entry.ParametersList;
            // Rebuilds the entry with every field kept except the rune id, which becomes null; the
            // view is carried over only when the entry has one.
            int? customUnitSkin = Entry.HasViewId ? Entry.ViewId : (int?) null;
            var gemstonesList = Entry.GemstonesList;
            var gemstoneSlotsList = Entry.GemstoneSlotsList;
            int? runeId = null;
            Entry = new EquipmentEntry(
                equipmentId,
                tierId,
                restrictionsList,
                parametersList,
                customUnitSkin,
                gemstonesList,
                gemstoneSlotsList,
                runeId,
                Entry.ApplyRuneResultsList);
        }

        public IDisenchantableItem AsDisenchantable()
        {
            // Returns the same adapter every time, and it reads this object's current state.
            return _disenchantable;
        }
    }
}
