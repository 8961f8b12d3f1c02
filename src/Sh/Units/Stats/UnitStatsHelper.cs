/*
 * Holds the stat lists for classes and battle parameters, and derives summaries from one UnitStats
 * instance: the sum of the class stat values, whether health is below its modified maximum, and
 * the class stats ranked by base value.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;

namespace Sh.Units.Stats
{
    public class UnitStatsHelper 
    {
        /// <summary>
        /// Six production stats plus FIGHTER; the non-fighter entries match the production table in
        /// UnitStats.
        /// </summary>
        private static readonly IList<UnitStat> ClassesList = new List<UnitStat>()
        {
            UnitStat.ALCHEMIST,
            UnitStat.BLACKSMITH,
            UnitStat.CARPENTER,
            UnitStat.COOK,
            UnitStat.FIGHTER,
            UnitStat.SCRIBE,
            UnitStat.TREASURER
        };

        private static readonly IList<UnitStat> BattleParameters = new List<UnitStat> ()
        {
            UnitStat.MAGIC,
            UnitStat.PHYSICAL_ARMOR,
            UnitStat.MAGICAL_ARMOR,
            UnitStat.CRITICAL_CHANCE,
            UnitStat.DODGE,
            UnitStat.HEALTH
        };

        private readonly UnitStats _stats;

        public UnitStatsHelper (UnitStats stats)
        {
            _stats = stats;
        }
        
        public static IList<UnitStat> GetClassesList ()
        {
            return ClassesList;
        }

        public static IList<UnitStat> GetBattleParametersList ()
        {
            return BattleParameters;
        }

        public int SumOfBaseValues (bool withModifiers)
        {
            int k = 0;
            foreach (var val in ClassesList) {
                // ExactInt logs and rounds any value that is not whole, so the sum stays an
                // integer.
                k += withModifiers ? _stats.GetBaseWithModifiers(val).ExactInt() : _stats.GetBase(val).ExactInt();
            }
            return k;
        }

        public bool IsDamaged ()
        {
            // Compares current health with the modified maximum; either read triggers a
            // recalculation if the stats are dirty.
            return _stats.GetCurrent(UnitStat.HEALTH) < _stats.GetBaseWithModifiers(UnitStat.HEALTH);
        }

        /// <summary>
        /// Uses base values without modifiers. The query is deferred, so each enumeration reads the
        /// stats again.
        /// </summary>
        public IEnumerable<UnitStatValue> GetSortedClassesBaseValues ()
        {
            IEnumerable<UnitStatValue> list = GetClassesList ().Select(stat => {
                return new UnitStatValue(stat, _stats.GetBase(stat).ExactInt());
            });

            return list.OrderByDescending(statValue => statValue.GetValue());
        }

        public static bool IsClassStat(Sh.Settings.UnitStatValue stat)
        {
            return ClassesList.Contains(stat.Type);
        }

        public static bool IsProductionStat(UnitStat stat)
        {
            // Gives the same answer as UnitStats.IsProduction for every stat.
            return stat != UnitStat.FIGHTER && ClassesList.Contains(stat);
        }
    }
}
