using Sh.Settings;
using Sh.UnityUI;
using UnityEngine;

namespace Sh.Storage
{
    /// <summary>
    /// An item of the player's storage: what it is, its slot and how many of it there are.
    /// </summary>
    public abstract class StoredItem
    {
        protected StoredItem(StoredItemIndex index, int count)
        {
            Index = index;
            Count = count;
        }

        public StoredItemIndex Index { get; private set; }

        public int Count { get; set; }

        /// <summary>
        /// Only the storage of the player's own location may be changed (not a visited one).
        /// </summary>
        public bool CanChangeStoredItem
        {
            get { return Game.IsOurNormalLocation(); }
        }

        public void SetRecalculatedIndex(StoredItemIndex index)
        {
            Index = index;
        }

        public Sprite GetIcon()
        {
            return Main.Instance.ResourcesManager.Icons.Get(GetIconName());
        }

        public abstract string GetName();
        public abstract bool ShouldBeShownInInventory();
        public abstract bool IsNewItem();
        protected abstract string GetIconName();
        public abstract int GetItemId();
        public abstract Rarity GetRarity();
        public abstract ItemEntry.Types.Type GetItemType();
        public abstract void OnClick(InventoryItem inventoryItem);
        public abstract bool ShouldDisplayAsStack();

        public virtual bool HasColor()
        {
            return false;
        }

        public virtual Color GetColor()
        {
            return Color.white;
        }
    }
}
