/*
 * A drop target that holds one gem scroll for gemstone modification. A valid drop is not stored
 * here directly: it raises OnDropGemScroll, and the slot shows a scroll only once SetGemScroll is
 * called. SetGemScroll marks the data Selected and listens for its removal, which is forwarded as
 * OnRemoveGemScroll. Clicking an empty slot shows a hint tooltip beside it.
 */
using System;
using Sh.UI;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Gemstones
{
    public class GemScrollSlot : DragItemBase
    {
        [SerializeField]
        private GemDragItem _item;

        public event Action<GemDragItemData> OnDropGemScroll;

        public event Action<GemDragItemData> OnRemoveGemScroll;

        private GemScrollData _data;
        public GemScrollData Data => _data;

        private void Start()
        {
            // The drop handler is registered in Start, so drops are accepted only after Start has
            // run.
            SetDropAction(DropGemStoneInSlot);
        }

        internal void SetGemScroll(GemScrollData data)
        {
            // The handler is detached from the previous data first, so a later removal of that
            // data no longer reaches this slot.
            if (_data != null) _data.OnRemove -= OnRemoveGemSlot;
            _data = data;
            _item.gameObject.SetActive(Data != null);

            if (Data == null) return;

            // DropGemStoneInSlot refuses Selected data, so a scroll already placed in a slot
            // cannot be dropped in again.
            Data.State = GemScrollData.StateType.Selected;
            // Each set moves the handler to the latest data; OnRemoveGemSlot detaches it from the
            // data that raised the event.
            Data.OnRemove += OnRemoveGemSlot;

            _item.gameObject.SetActive(true);
            _item.Init(Data);
        }

        private bool DropGemStoneInSlot(DragItemBase dragGemScroll, DragItemBase itemBase)
        {
            var gem = dragGemScroll as GemDragItem;

            if (gem == null || gem.Type != GemDragItem.GemDragItemType.GemScroll)
            {
                return false;
            }

            // All three conditions must hold: the drop landed on this slot, the scroll is not
            // already Selected, and a listener is present. Returning true reports the drop as
            // handled.
            if (itemBase == this && gem.GemScrollView.ScrollData.State != GemScrollData.StateType.Selected && OnDropGemScroll != null)
            {
                OnDropGemScroll(gem.GemScrollView.ScrollData);
                return true;
            }

            return false;
        }

        private void OnRemoveGemSlot(GemDragItemData data)
        {
            var gemScrollData = (GemScrollData)data;

            // Only the data that raised the event is unsubscribed; _data itself is left as it is.
            gemScrollData.OnRemove -= OnRemoveGemSlot;
            OnRemoveGemScroll?.Invoke(gemScrollData);
        }

        public void OnClick()
        {
            if (Data != null) return;

            var rt = (RectTransform)transform;
            var pos = rt.position;

            // The rect width is in local units while position is in canvas space, so half the
            // width is scaled; for example, a width of 200 at scale 1.5 moves the point 150 to the
            // right of the pivot, and the arrow points left back at the slot.
            pos.x += UIUtils.MainCanvas.scaleFactor * rt.rect.width / 2;

            var tooltip = Main.Instance.GuiManager.ShowTooltip<SimpleTooltip>(GetComponentInParent<GuiBase>(), pos);
            tooltip.Init(
                Localization.Get("LID.ModificationGemstones.GemstoneScrollSlotTooltip"),
                SimpleTooltip.ArrowPointing.Left
            );
        }
    }
}
