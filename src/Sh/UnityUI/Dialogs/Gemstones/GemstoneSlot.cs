/*
 * A drop target that displays at most one gemstone through its child GemDragItem. Start installs
 * DropGemStoneInSlot as the drop action. A drop is accepted only when a gemstone-type GemDragItem
 * lands on this slot and OnDropGemstone has a listener. The slot does not store the dropped gem;
 * the listener receives the data and the slot, and calls SetGemstone.
 */
using System;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Gemstones
{
    public class GemstoneSlot : DragItemBase
    {
        [SerializeField] private GemDragItem _item;

        public event Action<GemstoneData, GemstoneSlot> OnDropGemstone;

        public GemstoneData Data { get; private set; }

        /// <summary>
        /// Null while the slot is empty even though the child item always exists.
        /// </summary>
        public GemstoneView GemstoneView => this.Data != null ? this._item.GemstoneView : null;

        private void Start()
        {
            SetDropAction(DropGemStoneInSlot);
        }

        public void Clear()
        {
            SetGemstone(null);
        }

        internal void SetGemstone(GemstoneData gemstone)
        {
            this.Data = gemstone;
            if (this.Data != null)
            {
                this._item.gameObject.SetActive(true);
                this._item.Init(this.Data);
                // Inside a slot the gem is shown without its level bar and selection icon.
                this._item.GemstoneView.HideLevelBarAndSelectionIcon();
            }
            else
            {
                _item.Clear();
            }
        }

        private bool DropGemStoneInSlot(DragItemBase dragGemstone, DragItemBase itemBase)
        {
            GemDragItem dragGemstoneItem = dragGemstone as GemDragItem;
            // Other drag items, and GemDragItems of a non-gemstone type, are refused.
            if (dragGemstoneItem == null || dragGemstoneItem.Type != GemDragItem.GemDragItemType.Gemstone)
            {
                return false;
            }
            GemstoneData gemstoneData = dragGemstoneItem.GemstoneView.GemstoneData;
            // itemBase is the drop target, so the drop counts only when it is this slot.
            if (itemBase == this && OnDropGemstone != null)
            {
                OnDropGemstone(gemstoneData, this);
                return true;
            }
            return false;
        }

        public void DisableInternalDrag()
        {
            _item.SetDraggable(false);
        }
    }
}
