using Sh.Settings;
using Sh.Units.Stats;

namespace Sh.UnityUI
{
    /// <summary>
    /// The magic power that ability descriptions add their bonus for: a unit's MAGIC stat with its
    /// modifiers, or for an item in storage the absolute MAGIC its parameters give.
    /// </summary>
    public static class EquipmentMagicPowerHelper
    {
        public static int Calculate(UnitStats stats)
        {
            return stats.GetBaseWithModifiers(UnitStat.MAGIC).ExactInt();
        }

        public static int Calculate(EquipmentDataProvider equipmentData)
        {
            if (equipmentData.IsActualOnUnit && equipmentData.Unit != null)
            {
                return Calculate(equipmentData.Unit.GetStats());
            }

            int magic = 0;
            if (equipmentData.ActualEquipment != null)
            {
                foreach (ParameterEntry parameter in equipmentData.ActualEquipment.Entry.ParametersList)
                {
                    var stat = parameter.GetExtension<StatParameterEntry>(StatParameterEntry.Ext);
                    if (stat != null && stat.HasStatsModifier && stat.StatsModifier.Type == UnitStat.MAGIC && stat.StatsModifier.StatModifier.HasAbsolute)
                    {
                        magic += stat.StatsModifier.StatModifier.Absolute;
                    }
                }
            }
            return magic;
        }
    }
}
