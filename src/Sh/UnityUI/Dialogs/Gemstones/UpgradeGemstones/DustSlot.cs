using System;
using Sh.Settings;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Gemstones.UpgradeGemstones
{
    /// <summary>
    /// The upgrade panel's slot for one kind of gem dust: takes that dust when dragged onto it,
    /// shows how much is put in, and gives it back when the shown dust asks to be removed.
    /// </summary>
    public class DustSlot : DragItemBase
    {
        [SerializeField] private ResourceType _type;
        [SerializeField] private GemDragItem _item;

        private GemDustData _shown;

        public event Action<GemDragItemData> OnDropGemDust;
        public event Action<GemDragItemData> OnRemoveGemDust;

        public ResourceType Type
        {
            get { return _type; }
        }

        private void Start()
        {
            SetDropAction(DropGemDustInSlot);
        }

        public void Reset()
        {
            SetGemDust(0);
        }

        /// <summary>
        /// No dust empties the slot.
        /// </summary>
        public void SetGemDust(int count)
        {
            if (_shown != null)
            {
                _shown.OnRemove -= RemoveShown;
            }

            if (count <= 0)
            {
                _shown = null;
                _item.Clear();
                return;
            }

            _shown = new GemDustData(_type, count);
            _shown.OnRemove += RemoveShown;
            _item.gameObject.SetActive(true);
            _item.Init(_shown);
        }

        private void RemoveShown(GemDustData data)
        {
            if (OnRemoveGemDust != null)
            {
                OnRemoveGemDust(data);
            }
        }

        private bool DropGemDustInSlot(DragItemBase dragged, DragItemBase target)
        {
            var item = dragged as GemDragItem;
            if (target != this || item == null || item.Type != GemDragItem.GemDragItemType.GemDust)
            {
                return false;
            }

            var data = item.GemDustView.DustData;
            if (data.GemDust.Type != _type || OnDropGemDust == null)
            {
                return false;
            }

            OnDropGemDust(data);
            return true;
        }
    }
}
