using System;
using Sh.Settings;
using Sh.Storage;
using Sh.Units;
using Sh.UnityUI.Inventory;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// One item cell: a cell of the storage (FromStorage) or an equipment slot of a unit (its
    /// slot type set on the prefab). Shows the stored item's icon, rarity, count and new mark; a
    /// click hands the item its own click (info, use), or reports an empty slot. An accessory slot
    /// also shows whether it is open and accepted, and the stat value it needs.
    /// </summary>
    public class InventoryItem : DragItemBase
    {
        [SerializeField] private EquipmentType _equipmentType;
        [SerializeField] private Image _icon;
        [SerializeField] private Image _rarityFrame;
        [SerializeField] private Text _count;
        [SerializeField] private GameObject _empty;
        [SerializeField] private GameObject _newMark;
        [SerializeField] private GameObject _locked;
        [SerializeField] private GameObject _notAccepted;
        [SerializeField] private Text _requiredAmount;
        [SerializeField] private GameObject _wearBestEffect;

        public event Action<InventoryItem> OnEmptySlotClicked;

        public StoredItem StoredItem { get; private set; }

        public Unit Unit { get; set; }

        public bool FromStorage { get; private set; }

        public InventoryItemIndex InventoryItemIndex { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            Button button = GetComponent<Button>();
            if (button == null) button = gameObject.AddComponent<Button>();
            button.onClick.AddListener(OnClicked);
        }

        /// <summary>
        /// A storage cell: the item at index of the storage (or of the given list).
        /// </summary>
        public void SetSlot(StoredItem item, bool fromStorage, InventoryItemIndex index)
        {
            StoredItem = item;
            FromStorage = fromStorage;
            InventoryItemIndex = index;
            Refresh();
        }

        /// <summary>
        /// A unit's equipment slot; what the unit wears can be dragged off only when the unit is
        /// editable.
        /// </summary>
        public void SetSlot(UnitEquipment unitEquipment, bool editable)
        {
            StoredItem = unitEquipment.StoredEquipmentCandidate;
            FromStorage = false;
            InventoryItemIndex = new InventoryItemIndex(unitEquipment.Index);
            SetDraggable(editable);
            Refresh();
        }

        public void Clear()
        {
            StoredItem = null;
            Unit = null;
            Refresh();
        }

        public void RemoveItem()
        {
            StoredItem = null;
            Refresh();
        }

        public bool IsEmpty()
        {
            return StoredItem == null;
        }

        public EquipmentType GetEquipmentType()
        {
            return _equipmentType;
        }

        public bool IsEquipmentOnUnit()
        {
            return !FromStorage && Unit != null && StoredItem is StoredEquipment;
        }

        public void SetAccessoryState(bool slotOpen, bool accepted, int amount)
        {
            _locked.SetActive(!slotOpen);
            _notAccepted.SetActive(slotOpen && !accepted);
            _requiredAmount.text = StringUtils.FormatInt(amount);
        }

        public void RefreshReviewedState()
        {
            _newMark.SetActive(StoredItem != null && StoredItem.IsNewItem());
        }

        /// <summary>
        /// Replays the highlight of a slot that just got the unit's best item (the effect plays
        /// when it is enabled).
        /// </summary>
        public void PlayWearBestEquipmentsAnimation()
        {
            _wearBestEffect.SetActive(false);
            _wearBestEffect.SetActive(true);
        }

        private void Refresh()
        {
            bool empty = StoredItem == null;
            _empty.SetActive(empty);
            _icon.gameObject.SetActive(!empty);
            _rarityFrame.gameObject.SetActive(!empty);
            _count.gameObject.SetActive(!empty && StoredItem.ShouldDisplayAsStack());
            if (!empty)
            {
                _icon.sprite = StoredItem.GetIcon();
                _icon.color = StoredItem.HasColor() ? StoredItem.GetColor() : Color.white;
                _rarityFrame.color = RarityColors.GetColor(StoredItem.GetRarity(), SlotColorType.Reward);
                _count.text = StringUtils.FormatInt(StoredItem.Count);
            }

            RefreshReviewedState();
        }

        private void OnClicked()
        {
            if (IsDragStarted())
            {
                return;
            }

            if (StoredItem == null)
            {
                if (OnEmptySlotClicked != null)
                {
                    OnEmptySlotClicked(this);
                }
                return;
            }

            StoredItem.OnClick(this);
        }
    }
}
