using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// The gem sockets of an equipment item over its slot: one socket view per socket of the
    /// item (socket ids count from 0), filled with the gem it holds.
    /// </summary>
    public class InventoryItemDecoratorEquipmentGemstonesView : MonoBehaviour
    {
        [SerializeField] private GemstoneSlotView _slotPrefab;
        [SerializeField] private RectTransform _slotsHolder;

        private readonly List<GemstoneSlotView> _slots = new List<GemstoneSlotView>();

        public void Init(EquipmentEntry entry)
        {
            foreach (var slot in _slots)
            {
                Destroy(slot.gameObject);
            }
            _slots.Clear();

            for (int i = 0; i < entry.GemstoneSlotsList.Count; i++)
            {
                var slotView = Instantiate(_slotPrefab, _slotsHolder, false);
                int slotId = i;
                slotView.Init(entry.GemstoneSlotsList[i], entry.GemstonesList.FirstOrDefault(g => g.SlotId == slotId));
                _slots.Add(slotView);
            }
        }
    }
}
