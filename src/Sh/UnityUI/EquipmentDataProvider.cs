using Sh.Storage;
using Sh.Units;

namespace Sh.UnityUI
{
    /// <summary>
    /// The item an equipment view shows: worn by a unit, or lying in storage.
    /// </summary>
    public class EquipmentDataProvider
    {
        public EquipmentDataProvider(Unit unit, StoredEquipment actualEquipment, bool isActualOnUnit)
        {
            Unit = unit;
            ActualEquipment = actualEquipment;
            IsActualOnUnit = isActualOnUnit;
        }

        public Unit Unit { get; private set; }

        public StoredEquipment ActualEquipment { get; private set; }

        public bool IsActualOnUnit { get; private set; }
    }
}
