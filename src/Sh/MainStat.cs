using System.Collections.Generic;
using System.Linq;
using Sh.Settings;

namespace Sh {
    public enum EquipmentMainStatType {
        Empty,
        Damage,
        Health,
        Production,
        TimeReduction,
    }

    /// <summary>
    /// The one stat an item is judged by (see DataHelperMainStat.GetMainStat): its kind and how
    /// much of it the item gives.
    /// </summary>
    public interface IMainStat {
        EquipmentMainStatType Type { get; }
        float GetValue();
    }

    /// <summary>
    /// The value of a stat modifier: the absolute part when it has one, else the relative part.
    /// </summary>
    internal static class MainStatValues {
        public static float Of(StatParameterEntry entry) {
            var modifier = entry.StatsModifier.StatModifier;
            return modifier.HasAbsolute ? modifier.Absolute : modifier.Relative;
        }
    }

    /// <summary>
    /// Damage: the middle of each damage type's range, summed over the types.
    /// </summary>
    public class MainStatDamage : IMainStat {
        private readonly float _value;

        public MainStatDamage(IList<ParameterEntry> parameters) {
            _value = DataHelper.MainStat.GetDamageRanges(parameters).Values.Sum(range => (range.Min + range.Max) / 2f);
        }

        public EquipmentMainStatType Type => EquipmentMainStatType.Damage;

        public float GetValue() => _value;
    }

    public class MainStatHealth : IMainStat {
        private readonly float _value;

        public MainStatHealth(IList<ParameterEntry> parameters) {
            _value = DataHelper.MainStat.GetHealthStatParameters(parameters).Sum(MainStatValues.Of);
        }

        public EquipmentMainStatType Type => EquipmentMainStatType.Health;

        public float GetValue() => _value;
    }

    /// <summary>
    /// Production: the first production stat the item gives, and how much.
    /// </summary>
    public class MainStatProduction : IMainStat {
        private readonly float _value;

        public MainStatProduction(IList<ParameterEntry> parameters) {
            var entry = DataHelper.MainStat.GetProductionStatParameters(parameters).First();
            Stat = entry.StatsModifier.Type;
            _value = MainStatValues.Of(entry);
        }

        public UnitStat Stat { get; }

        public EquipmentMainStatType Type => EquipmentMainStatType.Production;

        public float GetValue() => _value;
    }

    public class MainStatTimeReduction : IMainStat {
        private readonly float _value;

        public MainStatTimeReduction(IList<ParameterEntry> parameters) {
            _value = DataHelper.MainStat.GetTimeReductionParameter(parameters).TimeReduction;
        }

        public EquipmentMainStatType Type => EquipmentMainStatType.TimeReduction;

        public float GetValue() => _value;
    }

    public class MainStatEmpty : IMainStat {
        public static readonly MainStatEmpty Instance = new MainStatEmpty();

        public EquipmentMainStatType Type => EquipmentMainStatType.Empty;

        public float GetValue() => 0f;
    }
}
