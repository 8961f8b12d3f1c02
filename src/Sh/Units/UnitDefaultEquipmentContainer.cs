using System.Collections;
using System.Collections.Generic;
using Sh.ServerInteraction.OfflineMode.Generators;

namespace Sh.Units
{
    /// <summary>
    /// A unit's default clothes: shown under its equipment, never taken off or sold.
    /// </summary>
    public class UnitDefaultEquipmentContainer : IEnumerable<UnitEquipment>
    {
        private readonly List<UnitEquipment> _items = new List<UnitEquipment>();

        /// <summary>
        /// A default item of the given equipment and tier; tier -1 picks one of the equipment's
        /// tiers.
        /// </summary>
        public static UnitEquipment Create(int equipmentId, int tierId)
        {
            return UnitEquipment.LoadDefault(OfflineDataGenerator.CreateDefaultEquipmentEntry(equipmentId, tierId));
        }

        public void Add(int equipmentId, int tierId)
        {
            _items.Add(Create(equipmentId, tierId));
        }

        public void Clear()
        {
            _items.Clear();
        }

        public IEnumerator<UnitEquipment> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
