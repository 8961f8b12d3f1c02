/*
 * Maps stats to fixed-point ParameterValue entries driven by stat descriptions. Reads of an absent
 * stat yield the description minimum, writes from float data are converted with the stat's scale,
 * and clamping uses the description range. Conversion back to float lists goes through AsFloat,
 * and Clone yields a separate dictionary.
 */
using System.Collections.Generic;
using Sh.Settings;

namespace Sh.Units.Stats
{
    public class UnitStatsMap
    {
        /// <summary>
        /// Compares stats by enum equality and hashes them by their integer value.
        /// </summary>
        class StatEqualityComparer : IEqualityComparer<UnitStat>
        {
            static StatEqualityComparer _instance;
            StatEqualityComparer()
            {}

            public static StatEqualityComparer Instance {
                // A single shared instance, created on first use.
                get { return _instance ?? (_instance = new StatEqualityComparer ()); }
            }

            public bool Equals (UnitStat x, UnitStat y)
            {
                return x == y;
            }

            public int GetHashCode (UnitStat obj)
            {
                return (int)obj;
            }
        }

        private readonly Dictionary<UnitStat, ParameterValue> _map;
        private readonly IDataHelperStat _statData;

        public UnitStatsMap (IDataHelperStat statData)
        {
            _map = new Dictionary<UnitStat, ParameterValue> (StatEqualityComparer.Instance);
            _statData = statData;
        }

        public int Count
        {
            get { return _map.Count; }
        }

        public IList<Sh.Settings.UnitStatValue> ToUnitStatValueList ()
        {
            IList<Sh.Settings.UnitStatValue> result = new List<Sh.Settings.UnitStatValue> ();
            foreach (var pair in _map) {
                result.Add (GetUnitStatValue(pair.Key));
            }
            return result;
        }

        public void Set (UnitStat type, ParameterValue value)
        {
            _map[type] = value;
        }

        public void Set(Sh.Settings.UnitStatValue unitStatValue)
        {
            // Float data is scaled and rounded: 1.25 on a stat with Scale 2 is stored as 125.
            _map[unitStatValue.Type] = ParameterValue.CreateFromFloat(_statData, unitStatValue.Type, unitStatValue.Value);
        }

        public ParameterValue Get (UnitStat type)
        {
			// An absent stat is not inserted. The minimum is built fresh on each read, so Contains
			// still reports false afterwards.
			return (!Contains(type)) ?
				ParameterValue.CreateFromFloat(_statData, type, _statData.GetUnitStatDescription(type).MinValue) : _map[type];
        }

        private Sh.Settings.UnitStatValue GetUnitStatValue (UnitStat type)
        {
            return new Sh.Settings.UnitStatValue(type, Get(type).AsFloat());
        }

        public static UnitStatsMap CreateFromData (IList<Sh.Settings.UnitStatValue> statsList, IDataHelperStat statData)
        {
            var result = new UnitStatsMap (statData);
            foreach (var stat in statsList) {
                // A stat listed twice keeps the later value.
                result.Set (stat.Type, ParameterValue.CreateFromFloat(statData, stat.Type, stat.Value));
            }
            return result;
        }

        public IEnumerable<Sh.Settings.UnitStatValue> ConvertToStatValue ()
        {
            var source = new List<Sh.Settings.UnitStatValue> ();
            
            foreach (var key in _map) {
                source.Add (new Sh.Settings.UnitStatValue(key.Key, key.Value.AsFloat()));
            }

            return source;
        }

        public bool Contains (UnitStat stat)
        {
            return _map.ContainsKey (stat);
        }

        public IList<UnitStat> GetKeys ()
        {
            // Returns a copy of the keys so callers can Set entries while they iterate.
            return new List<UnitStat> (_map.Keys);
        }

        public void ClampWithStatDescription (UnitStat type)
        {
            var description = _statData.GetUnitStatDescription (type);
            // The stat must already be present, or the indexer throws KeyNotFoundException. The
            // value is raised to the minimum first, then capped only when the description defines
            // a maximum.
            _map[type] = ParameterValue.Max (_map[type], ParameterValue.CreateFromFloat(_statData, type, description.MinValue));

            if (description.HasMaxValue) {
                _map[type] = ParameterValue.Min (_map[type], ParameterValue.CreateFromFloat(_statData, type, description.MaxValue));
            }
        }

        public void ClampAllWithStatDescription()
        {
            var stats = GetKeys();

            foreach (var stat in stats)
            {
                ClampWithStatDescription(stat);
            }
        }
		
        public UnitStatsMap Clone ()
        {
            var clone = new UnitStatsMap(_statData);
            
            foreach (var pair in _map) {
                // Entries are shared, not copied. The shown ParameterValue operations all return
                // new instances, so later Set calls on either map do not affect the other.
                clone.Set (pair.Key, pair.Value);
            }
            
            return clone;
        }
    }
}
