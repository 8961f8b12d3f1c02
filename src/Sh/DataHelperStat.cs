/*
 * Answers unit stat questions from three settings wrappers: unit stat descriptions (tag 42),
 * hidden stats settings (tag 210) and the fighter-to-health table (tag 226). SetDataReader feeds
 * all three from the same reader, and Clear empties them together. Health comes from the fighter
 * stat, either by exact table lookup or by linear extrapolation past the top entry;
 * GetCorrectedHealth adds that health to a unit's base health. Hidden stats, power and no-weapon
 * damage are looked up by a required stat value in the hidden stats list. Two static helpers
 * convert parameter entries into UnitStatModifier values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleEmulation;
using Google.ProtocolBuffers.Collections;
using Sh.Settings;

namespace Sh
{
    public class DataHelperStat : IDataHelperStat, IDataHelperElement
    {
        private readonly IMessagesCollection<UnitStatDescription> _unitStats;
        private readonly IMessageWrapper<HiddenStatsSettings> _hiddenStatsSettings;
        private readonly IMessageWrapper<FighterToHealthRelation> _fighterToHealthRelation;

        public DataHelperStat()
        {
            this._unitStats = MessagesReaderFactory.CreateForRepeated(UnitStatDescription.DefaultInstance, 42u);
            this._hiddenStatsSettings = MessagesReaderFactory.CreateForMessage(HiddenStatsSettings.DefaultInstance, 210u);
            this._fighterToHealthRelation = MessagesReaderFactory.CreateForMessage(FighterToHealthRelation.DefaultInstance, 226u);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _unitStats.SetDataReader(reader);
            _hiddenStatsSettings.SetDataReader(reader);
            _fighterToHealthRelation.SetDataReader(reader);
        }

        public void Clear()
        {
            _unitStats.Clear();
            _hiddenStatsSettings.Clear();
            _fighterToHealthRelation.Clear();
        }

        /// <summary>
        /// Example: relations 1→10, 2→20 and 3→30 with Delta 5. Fighter 2 returns 20 on the exact
        /// match. Fighter 5 finds no match, so it takes the top entry's 30 plus (5−3)×5, giving 40.
        /// A value below the top with no exact entry, such as 0, gets the top entry's health
        /// because delta is clamped at zero.
        /// </summary>
        public int GetHealthFromFighter(int fighter)
        {
            if (_fighterToHealthRelation == null)
                return 0;
            // Starts at 0, so only relations with a positive Fighter can become the top entry.
            // With no such relation, the base is 0 and a positive fighter gives fighter × Delta.
            int maxFighter = 0;
            FighterToHealthRelation.Types.Relation minRelation = null;
            foreach (FighterToHealthRelation.Types.Relation relation in _fighterToHealthRelation.GetMessage().RelationsList) {
                if (maxFighter < relation.Fighter) {
                    maxFighter = relation.Fighter;
                    minRelation = relation;
                }
                if (fighter == relation.Fighter) {
                    return relation.Health;
                }
            }
            int delta = Math.Max(fighter - maxFighter, 0);
            return (minRelation == null ? 0 : minRelation.Health) + delta * _fighterToHealthRelation.GetMessage().Delta;
        }

        public UnitStatValue GetCorrectedHealth(IList<UnitStatValue> unitStatValueList)
        {
            // First throws InvalidOperationException if the list lacks the fighter stat or the
            // health stat.
            UnitStatValue unitFighter = unitStatValueList.First(x => x.Type == UnitStat.FIGHTER);
            UnitStatValue unitHealth = unitStatValueList.First(x => x.Type == UnitStat.HEALTH);
            return new UnitStatValue(UnitStat.HEALTH, unitHealth.Value + GetHealthFromFighter(MathUtils.RoundToInt(unitFighter.Value)));
        }

        public IList<UnitStatValue> GetHiddenStatValues(UnitStatValue unitStatValue, bool isAntiStat)
        {
            // Returns an empty list in three cases: the stat is not the configured required stat,
            // no hidden stats are configured, or the value is zero.
            if (_hiddenStatsSettings == null || _hiddenStatsSettings.GetMessage().RequiredStat != unitStatValue.Type || _hiddenStatsSettings.GetMessage().HiddenStatsNullOrEmpty || Math.Abs(unitStatValue.Value) < float.Epsilon) {
                return new List<UnitStatValue>();
            }
            HiddenStatsSettings.Types.HiddenStatValues minHiddenStatsValue = _hiddenStatsSettings.GetMessage().HiddenStatsList[0];
            foreach (HiddenStatsSettings.Types.HiddenStatValues currentStat in _hiddenStatsSettings.GetMessage().HiddenStatsList) {
                if (minHiddenStatsValue.RequiredStatValue < currentStat.RequiredStatValue) {
                    minHiddenStatsValue = currentStat;
                }
                // Math.Round rounds halves to even, so 2.5 matches entry 2 and 3.5 matches entry
                // 4. Example: with entries 1, 2 and 3, the value 7 matches nothing and falls
                // through to entry 3.
                if (currentStat.RequiredStatValue == (int)Math.Round(unitStatValue.Value)) {
                    return !isAntiStat ? currentStat.StatsList : currentStat.AntiStatsList;
                }
            }

            // The fallback is the entry with the greatest RequiredStatValue, tracked in the loop
            // above.
            return !isAntiStat ? minHiddenStatsValue.StatsList : minHiddenStatsValue.AntiStatsList;
        }

        public string GetUnitStatIcon(UnitStat stat)
        {
            return GetUnitStatDescription(stat).Icon;
        }

        public UnitStatDescription GetUnitStatDescription(UnitStat stat)
        {
            var unitStats = _unitStats.GetCollection();
            for (int i = 0; i < unitStats.Count; i++) {
                UnitStatDescription unitStat = unitStats[i];
                if (unitStat.Type == stat) {
                    return unitStat;
                }
            }

            // A missing stat logs an error and returns the default description, so GetUnitStatIcon
            // then yields the default's Icon.
            PortableLog.Error("No unit stat description for " + stat);
            return UnitStatDescription.DefaultInstance;
        }

        public static List<UnitStatModifier> GetParametersStatModifiers(IList<ParameterEntry> parameters)
        {
            List<UnitStatModifier> result = new List<UnitStatModifier>();
            foreach (ParameterEntry parameter in parameters) {
                // Other parameter types are skipped, and the result keeps the input order of the
                // stat entries.
                if (parameter.Type == ParameterEntry.Types.Type.STAT_PARAMETER) {
                    StatParameterEntry statParameter = parameter.GetExtension(StatParameterEntry.Ext);
                    result.Add(StatValueModifierToUnitStatModifier(statParameter.StatsModifier));
                }
            }

            return result;
        }

        public static UnitStatModifier StatValueModifierToUnitStatModifier(StatValueModifier statValueModifier)
        {
            // An absolute value takes precedence over a relative one. With neither, the modifier
            // is an absolute zero.
            if (statValueModifier.StatModifier.HasAbsolute) {
                return new UnitStatModifier(statValueModifier.Type, statValueModifier.StatModifier.Absolute);
            }
            if (statValueModifier.StatModifier.HasRelative) {
                return new UnitStatModifier(statValueModifier.Type, statValueModifier.StatModifier.Relative, true);
            }
            return new UnitStatModifier(statValueModifier.Type, 0.0f);
        }

        /// <summary>
        /// Получает силу на основе заданного количества <paramref name="statValue"/>.
        /// </summary>
        public int GetUnitPower(int statValue)
        {
            // Only an exact RequiredStatValue match counts here. There is no fallback to the top
            // entry as in GetHiddenStatValues.
            HiddenStatsSettings.Types.HiddenStatValues value = _hiddenStatsSettings.GetMessage().HiddenStatsList.FirstOrDefault(item => item.RequiredStatValue == statValue);
            if (value != null) {
                return value.Power;
            }
            return 0;
        }

        /// <summary>
        /// Получает урон на основе заданного количества <paramref name="statValue"/>.
        /// </summary>
        public IntRange GetDamageForFighterLevel(int statValue)
        {
            HiddenStatsSettings.Types.HiddenStatValues value = _hiddenStatsSettings.GetMessage().HiddenStatsList.FirstOrDefault(item => item.RequiredStatValue == statValue);
            if (value != null) {
                return value.NoWeaponDamageModifier.ValueRange;
            }
            return new IntRange(0, 0);
        }
    }
}
