using System.Collections.Generic;
using Sh.Settings;

namespace Sh
{
    /// <summary>
    /// The stat settings that a unit's stats read: each stat's description, and the health that
    /// goes with the unit's fighter class.
    /// </summary>
    public interface IDataHelperStat
    {
        UnitStatDescription GetUnitStatDescription(UnitStat stat);
        UnitStatValue GetCorrectedHealth(IList<UnitStatValue> unitStatValueList);
    }
}
