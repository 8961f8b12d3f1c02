using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// A worker of a factory room with how much it shortens the room's work, in percent.
    /// </summary>
    public class UnitReductionTimeSlot : UnitSlot
    {
        [SerializeField] private Text _reductionTime;

        public override void Init(Sh.Units.Unit unit, UnitSlotType unitSlotType, bool forProduction = false)
        {
            base.Init(unit, unitSlotType, forProduction);
            _reductionTime.text = unit != null ? string.Format("-{0:0.#}%", unit.GetCraftTimeReduction() * 100) : string.Empty;
        }
    }
}
