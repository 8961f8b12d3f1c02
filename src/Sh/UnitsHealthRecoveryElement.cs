/*
 * Restores the given units' health on Apply, only in our normal location, and adds nothing to the
 * dialog.
 */
using System.Collections.Generic;

using Sh.Settings;
using Sh.UnityUI;
using Sh.Units;

namespace Sh
{
    public class UnitsHealthRecoveryElement : ILossRecoveryElement
    {
        private readonly IList<Unit> _units;
        
        public UnitsHealthRecoveryElement(IList<Unit> units)
        {
            _units = units;
        }

        public void ShowInDialog(ILossRecoveryNotificationView dialog)
        {
        }
        
        public void Apply()
        {
            if (Game.IsNotOurNormalLocation())
            {
                return;
            }
            
            foreach (Unit unit in _units)
            {
                // Adds each unit's full modified base health as a delta to its current health, so
                // a unit at 0 of 100 reaches 100.
                unit.GetStats().DeltaCurrent(UnitStat.HEALTH, unit.GetStats().GetBaseWithModifiers(UnitStat.HEALTH), true);
            }
        }
    }
}
