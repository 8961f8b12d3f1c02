using System.Collections.Generic;
using System.Linq;
using Sh.Settings;

namespace Sh.Storage
{
    /// <summary>
    /// Takes gems out of one stored equipment item: the gems of the given sockets go to storage as
    /// gems, and the item, rebuilt without them, goes back to storage (where it may stack at
    /// another index).
    /// </summary>
    public static class ExtractGemstoneFromItemOperator
    {
        public static StoredEquipment PerformFromStorage(List<int> slotIds, StoredEquipment equipment)
        {
            var storage = Game.Instance.Location.Storage;
            var entry = equipment.Entry;
            foreach (var slot in entry.GemstonesList.Where(s => slotIds.Contains(s.SlotId) && s.Gemstone != null))
            {
                Utils.Log.Logger.Log("[STORAGE_OPERATION] add gemstone by extract from equipment");
                storage.Add(slot.Gemstone.CreateGemstoneCandidate(1));
            }

            var keptGemstones = entry.GemstonesList.Where(s => !slotIds.Contains(s.SlotId)).ToList();
            var newEntry = new EquipmentEntry(entry.EquipmentId, entry.TierId, entry.RestrictionsList, entry.ParametersList, entry.HasViewId ? (int?) entry.ViewId : null, keptGemstones, entry.GemstoneSlotsList, entry.HasRuneId ? (int?) entry.RuneId : null, entry.ApplyRuneResultsList);

            Utils.Log.Logger.Log("[STORAGE_OPERATION] remove equipment by extract gemstone");
            storage.Remove(equipment.Index, 1);
            return storage.AddAndCast(newEntry.CreateEquipmentCandidate(1));
        }
    }
}
