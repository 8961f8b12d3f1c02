/*
 * Keeps a unit's base stat values, its current values and a list of stat modifiers, and derives a
 * cached map of base values with the modifiers applied. Every change to base values or modifiers
 * marks the cache dirty. Readers of current or modified values rebuild it on demand through
 * StatModifiersApplicator, refill stats that have no separate current value, and clamp current
 * values to the modified maxima. The delta and modifier mutators raise OnChanged, while loading
 * base or current lists does not; the factory methods load server lists first and add equipment
 * modifiers afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.ServerInteraction;
using BattleEmulation;

namespace Sh.Units.Stats
{
    public class UnitStats
    {
	    /// <summary>
	    /// The six production stats and the resource each one yields; IsProduction and
	    /// GetSuitableResourceType read only this table.
	    /// </summary>
	    private static readonly Dictionary<UnitStat, ResourceType> StatToResource = new Dictionary<UnitStat, ResourceType>()
	    {
		    { UnitStat.TREASURER, ResourceType.GOLD},
		    { UnitStat.COOK, ResourceType.FOOD},
		    { UnitStat.CARPENTER, ResourceType.WOOD},
		    { UnitStat.BLACKSMITH, ResourceType.IRON},
		    { UnitStat.SCRIBE, ResourceType.INK},
		    { UnitStat.ALCHEMIST, ResourceType.MANA},
	    };

        UnitStatsMap _max;
        UnitStatsMap _current;

        /// <summary>
        /// Derived from _max and _modifiers and valid only while _dirty is false, so it is read
        /// through RecalculateIfDirty.
        /// </summary>
        UnitStatsMap _maxWithModifiers;
        bool _dirty;
        List<UnitStatModifier> _modifiers;

        readonly LockableVoidEvent _onChanged;
        readonly IDataHelperStat _statData;

        UnitStatsHelper _helper;

		public UnitStats (IDataHelperStat statData)
        {
            _statData = statData;
            
            _onChanged = new LockableVoidEvent();

            _max = new UnitStatsMap(statData);
            _current = new UnitStatsMap(statData);
            _maxWithModifiers = new UnitStatsMap(statData);

            // Starts dirty so the first read builds the modified map.
            _dirty = true;
            _modifiers = new List<UnitStatModifier>();
        }

        public static UnitStats CreateFromBattleUnit (Sh.ServerInteraction.BattleUnit entry, IDataHelperStat statData, DataHelperGemstones gemstonesData)
        {
	        // Adds modifiers from the equipment

	        var stats = new UnitStats (statData);

	        stats.LoadBaseValues (entry.BaseStatsList);
	        stats.LoadCurrentValues (entry.BattleStatsList);

	        // Collects only the entry's custom modifiers; equipment and default items are added
	        // directly, each with its own change notification.
	        var allModifiers = new List<UnitStatModifier>();
	        
	        // apply equipment items               
	        for (var pos = 0; pos < entry.SlotsList.Count; ++pos) {
		        var equipmentSlot = entry.SlotsList[pos];
		        var parameters = DataHelperEquipment.GetFullEquipmentParameters(equipmentSlot.Equipment, gemstonesData);
		        
		        stats.AddModifiers(DataHelperStat.GetParametersStatModifiers(parameters));
	        }
	        
	        // apply default items
	        for (var i = 0; i < entry.DefaultItemsList.Count; ++i) {
		        var equipment = entry.DefaultItemsList[i];
				var parameters = DataHelperEquipment.GetFullEquipmentParameters(equipment, gemstonesData);

				stats.AddModifiers(DataHelperStat.GetParametersStatModifiers(parameters));
			}

			// apply custom modifiers
			for (var i = 0; i < entry.StatModifiersList.Count; ++i) {
				allModifiers.Add(DataHelperStat.StatValueModifierToUnitStatModifier(entry.StatModifiersList[i]));
			}

			stats.AddModifiers(allModifiers);

			return stats;
        }

		public static UnitStats CreateFromEntry (Sh.ServerInteraction.UnitEntry entry, IDataHelperStat statData, DataHelperGemstones gemstonesData)
		{
			// Adds modifiers from the equipment

			var stats = new UnitStats (statData);
			
			stats.LoadBaseValues (entry.BaseStatsList);
			stats.LoadCurrentValues (entry.CurrentStatsList);

            for (int pos = 0; pos < entry.SlotsList.Count; ++pos)
			{
				UnitEquipmentSlot equipmentSlot = entry.SlotsList [pos];
				var parameters = DataHelperEquipment.GetFullEquipmentParameters (equipmentSlot.Equipment, gemstonesData);

                stats.AddModifiers (DataHelperStat.GetParametersStatModifiers (parameters));
			}

            // Base equipment stands where CreateFromBattleUnit uses default items; no custom
            // modifiers are read here.
            for (int i = 0; i < entry.BaseEquipmentsList.Count; ++i)
			{
                var equipment = entry.BaseEquipmentsList [i];
				var parameters = DataHelperEquipment.GetFullEquipmentParameters (equipment, gemstonesData);

                stats.AddModifiers (DataHelperStat.GetParametersStatModifiers (parameters));
			}

            return stats;
		}
        
        public LockableVoidEvent OnChanged
        {
            get { return _onChanged; }
        }

        public void DeltaCurrent (UnitStat stat, int value, bool clamp = true)
        {
            DeltaCurrent (stat, ParameterValue.Create (_statData, stat, value), clamp);
        }

        public void DeltaCurrent (UnitStat stat, ParameterValue value, bool clamp = true)
        {
            var statDescription = _statData.GetUnitStatDescription(stat);

            // Stats without a current value mirror their modified maximum, so a direct delta would
            // be overwritten at the next recalculation; the call is logged and ignored.
            if (!statDescription.HasCurrent)
            {
                PortableLog.Error(stat + " does not have current value");
                return;
            }
            
            _current.Set(stat, _current.Get(stat) + value);
            
            // With clamp false the value may leave its range; it is clamped again only when a
            // later recalculation finds the state dirty.
            if (clamp) {
                RecalculateIfDirty();
                // Clamps against the modified maximum: current health 90 plus 30, with a modified
                // maximum of 100, ends at 100.
                Clamp(_current, _maxWithModifiers, stat);
            }

            DispatchChange();
        }
        
        public void DeltaBase (UnitStat stat, int value)
        {
            DeltaBase (stat, ParameterValue.Create (_statData, stat, value));
        }

        private void DeltaBase(UnitStat stat, ParameterValue value)
        {
            _max.Set (stat, _max.Get (stat) + value);
            // Base values are held to the description range at once, while the modified map is
            // rebuilt lazily.
            _max.ClampWithStatDescription (stat);

            _dirty = true;
            DispatchChange ();
        }
        
        /// <summary>
        /// The cap is applied last, so the result never exceeds the modified maximum.
        /// </summary>
        static void Clamp(UnitStatsMap current, UnitStatsMap cap, UnitStat stat)
        {
            //NOTE: clamping by max with modifiers may cause current value less than zero (not allowed)
            //  so clamp current to min value, then clamp current to max value
            current.ClampWithStatDescription(stat);
            current.Set(stat, ParameterValue.Min(cap.Get(stat), current.Get(stat)));
        }

        public void AddModifiers (IList<UnitStatModifier> modifiersToAdd)
        {
            _modifiers.AddRange (modifiersToAdd);
            _dirty = true;
            DispatchChange ();
        }

        public void RemoveModifiers (IList<UnitStatModifier> modifiersToRemove)
        {
            foreach (var modifier in modifiersToRemove) {
                // List.Remove drops the first equal entry; modifiers that are not in the list are
                // ignored.
                _modifiers.Remove (modifier);
            }
            _dirty = true;
            DispatchChange ();
        }

        private void RecalculateIfDirty ()
        {
            if (!_dirty) {
                return;
            }
            _dirty = false;
            // Starts from a fresh clone of the base map so repeated recalculations never stack
            // modifiers.
            _maxWithModifiers = _max.Clone();
            
            var allModifiers = _modifiers;

            StatModifiersApplicator.Create (allModifiers, _statData).Apply (ref _maxWithModifiers);
            // Must follow the applicator run, because static stats copy their value from the
            // freshly modified map.
            FillCurrentValuesForStaticStats ();

            // Only stats present in _current are clamped; absent ones read as the description
            // minimum anyway.
            ClampStats (_current, _maxWithModifiers);
        }

        private void FillCurrentValuesForStaticStats()
        {
            var keys = _maxWithModifiers.GetKeys ();
            foreach (var key in keys) {
                var description = _statData.GetUnitStatDescription(key);
                if (description.HasCurrent) {
                    continue;
                }

                _current.Set (key, _maxWithModifiers.Get (key));
            }
        }

        static void ClampStats (UnitStatsMap stats, UnitStatsMap cap)
        {
            var keys = stats.GetKeys ();
            foreach (var key in keys) {
                Clamp (stats, cap, key);
            }
        }

        public UnitStatsHelper Helper ()
        {
            // Created on the first request and reused afterwards.
            return _helper ?? (_helper = new UnitStatsHelper (this));
        } 

        private void DispatchChange ()
        {
            _onChanged.Call ();
        }

        public IEnumerable<Sh.Settings.UnitStatValue> GetCurrentStatValues ()
        {
            // Recalculates first so static stats and clamped current values are up to date.
            RecalculateIfDirty ();
            return _current.ConvertToStatValue();
        }

        public ParameterValue GetCurrent (UnitStat stat)
        {
            RecalculateIfDirty ();
            return _current.Get (stat);
        }

        public ParameterValue GetBaseWithModifiers (UnitStat stat)
        {
            RecalculateIfDirty ();
            return _maxWithModifiers.Get (stat);
        }
        
        public IEnumerable<Sh.Settings.UnitStatValue> GetBaseStatValues ()
        {
            return _max.ConvertToStatValue();
        }

        public ParameterValue GetBase (UnitStat stat)
        {
            return _max.Get (stat);
        }
        
        public void LoadBaseValues(IList<Sh.Settings.UnitStatValue> baseStatsList)
        {
            // Replaces the whole map rather than merging into it; only the cache is invalidated,
            // with no change event.
            _max = UnitStatsMap.CreateFromData (baseStatsList, _statData);
            _dirty = true;
        }
        
        public void LoadCurrentValues(IList<Sh.Settings.UnitStatValue> currentStatsList)
        {
            _current = UnitStatsMap.CreateFromData (currentStatsList, _statData);
            _dirty = true;
        }
        
        public bool Contains(UnitStat stat)
        {
            // FIGHTER counts as present even when the base map lacks it.
            return stat == UnitStat.FIGHTER || _max.Contains (stat);
        }

        public static bool IsProduction (UnitStat stat)
        {
            return StatToResource.ContainsKey(stat);
        }

        public static ResourceType GetSuitableResourceType (UnitStat stat)
        {
            // The dictionary indexer throws KeyNotFoundException for stats outside the production
            // table; check IsProduction first.
            return StatToResource[stat];
        }

        /// <summary>
        /// Base and current maps are copied. Without modifiers, only the base values feed the
        /// clone's modified map.
        /// </summary>
        public UnitStats Clone (bool withModifiers = true)
        {
            var clone = new UnitStats (_statData);
            
            clone._current = _current.Clone ();
            clone._max = _max.Clone ();

            if (withModifiers) {
                clone._modifiers = new List<UnitStatModifier> (_modifiers);
            }
            
            // The new instance is dirty from construction, so this builds its modified map and
            // clamps its current values before it is returned.
            clone.RecalculateIfDirty ();
            
            return clone; 
        }
        
    }
}
