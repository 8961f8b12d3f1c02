/*
 * Builds units for offline play, both as UnitEntry protocol data and as live Unit components on
 * new GameObjects. Random units come from a GeneratedUnit description: stats are rolled per
 * interval, sex is drawn by weight, and one default item is picked per item group. Fixed units
 * include prize units from UnitInfo, a banished father, an unborn child, and copies of existing
 * entries. Component-based units are filled with the same sequence: LoadMainData, LoadBaseValues,
 * Load, then LoadCurrentValues. UnitToProto works the other way and serialises a live Unit back
 * into a UnitEntry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Animations;
using Sh.Extensions;
using Sh.ServerInteraction.OfflineMode.Generators;
using Sh.Settings;
using Sh.Utils;
using Sh.Units;
using Sh.Units.Stats;

using UnityEngine;
using UnitStatValue = Sh.Settings.UnitStatValue;

namespace Sh.ServerInteraction.OfflineMode {
    using Unit = Sh.Units.Unit;
    public static class OfflineUnitGenerator {
        /// <summary>
        /// Gives the entry id -1 and marks it as not accepted.
        /// </summary>
        public static UnitEntry GenerateEntryFromUnitInfo(UnitInfo unitInfo) {
            return new UnitEntry(-1, unitInfo.Sex, false, unitInfo.Name, unitInfo.PotentialId, unitInfo.BaseStatsList, equipmentSlots: unitInfo.EquipmentSlotsList, baseEquipments: unitInfo.BaseEquipmentsList);
        }

        /// <summary>
        /// Sets stats and default equipment on the new unit first, then places it at the spawn out
        /// point, scales it by 1.75, and starts a left-facing idle animation. The skin is refreshed
        /// last, after sex and equipment are set.
        /// </summary>
        public static Unit GenerateFromUnitInfo(UnitInfo unitInfo) {
            var go = new GameObject();
            go.name = $"Prize unit (name {unitInfo.Name})";
            go.layer = LayerMask.NameToLayer(LayersHelper.LayerPortraits);
            var unit = go.AddComponent<Unit>();
            unit.UnitName = unitInfo.Name;
            unit.GetStats().LoadBaseValues(unitInfo.BaseStatsList);
            foreach (var equipment in unitInfo.BaseEquipmentsList) {
                unit.GetDefaultEquipmentContainer().Add(equipment.EquipmentId, equipment.TierId);
            }
            unit.Sex = unitInfo.Sex;
            unit.transform.position = SpawnSystem.GetOutPoint();
            unit.transform.localScale = new Vector3(1.75f, 1.75f);

            var animation = unit.SkeletonAnimation;
            animation.SetDirection(AnimationDirection.LEFT);
            animation.SetAnimation(AnimationData.IDLE);
            unit.VisualController.RefreshSkin();
            return unit;
        }

        /// <summary>
        /// Each call takes a new id from the location's unit counter, so even a discarded result
        /// uses up an id.
        /// </summary>
        public static UnitEntry Generate(GeneratedUnit unit, bool accepted, bool withClassesStats, Sex sex) {
            var stats = GenerateStats(unit);
            var baseStats = new List<UnitStatValue>();
            var startStats = new List<UnitStatValue>();
            foreach (var stat in stats) {
                // Class stats are dropped from both lists unless withClassesStats is set.
                if (!withClassesStats && UnitStatsHelper.IsClassStat(stat))
                    continue;
                baseStats.Add(stat);
                // Current stats copy the base stats, except health. Health is replaced by a
                // corrected value computed from the full rolled list, which still includes any
                // class stats left out above.
                startStats.Add(stat.Type != UnitStat.HEALTH ? stat : DataHelper.StatData.GetCorrectedHealth(stats));
            }
            return new UnitEntry(
                Game.Instance.Location.Units.IncrementUnitId(), 
                sex,
                accepted,
                UnitNamesFactory.GenerateName(sex),
                UnityEngine.Random.Range(unit.Potential.Min, unit.Potential.Max),
                baseStats,
                equipmentSlots: null,
                currentStats: startStats,
                baseEquipments: GenerateDefaultEquipmentEntryList(unit));
        }

        private static List<EquipmentEntry> GenerateDefaultEquipmentEntryList(GeneratedUnit unit) {
            var equipments = new List<EquipmentEntry>();

            // Picks exactly one equipment per group: first a random restricted item, then a random
            // id within it. Every group's ItemsList and every item's IdsList need at least one
            // entry, because indices are drawn from [0, count).
            foreach (var defaultItemGroup in unit.DefaultItemGroupsList) {
                int listCount = defaultItemGroup.ItemsList.Count;
                int index = UnityEngine.Random.Range(0, listCount);
                var restrictedItem = defaultItemGroup.ItemsList[index];

                int innerListCount = restrictedItem.IdsList.Count;
                index = UnityEngine.Random.Range(0, innerListCount);
                int id = restrictedItem.IdsList[index];

                equipments.Add(OfflineDataGenerator.CreateDefaultEquipmentEntry(id));
            }

            return equipments;
        }

        /// <summary>
        /// Returns one stat per interval, in the order of StatsList.
        /// </summary>
        private static IList<UnitStatValue> GenerateStats(GeneratedUnit unit) {
            IList<UnitStatValue> stats = new List<UnitStatValue>();
            foreach (StatInterval interval in unit.StatsList) {
                stats.Add(GenerateStat(interval));
            }
            return stats;
        }

        /// <summary>
        /// The rolled value is rounded to the nearest integer but stored as a float.
        /// </summary>
        public static UnitStatValue GenerateStat(StatInterval interval)
            => new UnitStatValue(interval.Stat, (float)Mathf.RoundToInt(interval.Range.GenerateRandom()));

        public static Sex RandomizeSex(GeneratedUnit unit) {
            // Weighted draw. The integer Range excludes its upper bound, so the roll falls in [1,
            // sumWeights]. With weights MALE 3 and FEMALE 1, rolls 1 to 3 give MALE and 4 gives
            // FEMALE. Zero-weight entries can never match.
            int sumWeights = unit.SexWeightsList.Sum(item => item.Weight);
            float randomizedValue = UnityEngine.Random.Range(1, sumWeights + 1);
            int currentSum = 0;
            foreach (var sexWeight in unit.SexWeightsList) {
                if (currentSum < randomizedValue && currentSum + sexWeight.Weight >= randomizedValue)
                    return sexWeight.Sex;
                currentSum += sexWeight.Weight;
            }
            // Reached when no entry matches, such as an empty weight list or weights summing to
            // zero.
            throw new ArgumentOutOfRangeException(nameof(unit), "unreachable value for sex randomization weight");
        }

        public static Unit CreateBanishedFather(string fatherName, IList<int> equipments) {
            var go = new GameObject("banished father");
            go.layer = LayerMask.NameToLayer(LayersHelper.LayerPortraits);
            var unit = go.AddComponent<Unit>();
            var equipmentEntries = new List<EquipmentEntry>();

            foreach (var equipmentId in equipments) {
                equipmentEntries.Add(OfflineDataGenerator.CreateDefaultEquipmentEntry(equipmentId));
            }

            // A male, unaccepted unit with id -1 and 0 in the potential argument. Apart from the
            // name, only the default equipment entries are filled; the other arguments are null.
            var entry = new UnitEntry(-1, Sex.MALE, false, fatherName, 0, null,
                null, null, null,
                null, null, equipmentEntries);
            unit.LoadMainData(entry);
            unit.GetStats().LoadBaseValues(entry.BaseStatsList);
            unit.Load(entry);
            unit.GetStats().LoadCurrentValues(entry.CurrentStatsList);
            return unit;
        }

        public static Unit CreateReadyToBornChild(UnitEntry.Types.PregnancyState pregnancy) {
            var sex = pregnancy.Sex;
            var go = new GameObject("child ready to born");
            // Takes its potential range and default item groups from generated-unit definition 1.
            var parameters = DataHelper.GetGeneratedUnit(1);
            go.layer = LayerMask.NameToLayer(LayersHelper.LayerPortraits);
            var unit = go.AddComponent<Unit>();

            var entry = new UnitEntry(-1, sex, true, pregnancy.Name, 
                UnityEngine.Random.Range(parameters.Potential.Min, parameters.Potential.Max),
                null, null, null, 
                null, null, null, 
                GenerateDefaultEquipmentEntryList(parameters));
            // The unborn state is set before any entry data is loaded.
            unit.SetNotBornChild();
            unit.LoadMainData(entry);
            unit.GetStats().LoadBaseValues(entry.BaseStatsList);
            unit.Load(entry);
            unit.GetStats().LoadCurrentValues(entry.CurrentStatsList);
            return unit;
        }

        public static Unit CreateFakeUnit(UnitEntry entry, bool healable = true) {
            // Copies every field of the source entry except the eighth argument, which is set to
            // 0. The heal timestamp is passed only when the source has one; otherwise it is null.
            var unitEntry = new UnitEntry(entry.Id, entry.Sex, entry.Accepted, entry.Name, entry.PotentialId, 
                entry.BaseStatsList, entry.ChildState, 0, entry.Pregnancy, entry.CurrentStatsList, 
                entry.SlotsList, entry.BaseEquipmentsList, (entry.HasLastHealTimeStamp ? (int?)entry.LastHealTimeStamp : null) , entry.QueueState, entry.AcceptedSlotsList, entry.PregnancyCooldown);
            var unit = UnitsManager.CreateUnitFromEntry(unitEntry, healable);
            // Moves the copy to (-100,-100), away from the origin.
            unit.gameObject.transform.position = new Vector3(-100, -100);
            return unit;
        }

        public static UnitEntry UnitToProto(Unit unit) {
            // Accepted means the unit is not in the queue. The location id is the current working
            // room's id, or 0 when the unit has no worker or that worker has no current room. The
            // queue count is always 0.
            var entry = new UnitEntry(
                id: unit.Id,
                sex: unit.Sex,
                accepted: !unit.InQueue,
                name: unit.UnitName,
                potentialId: unit.Potential.Id,
                baseStats: unit.GetStats().GetBaseStatValues().ToList(),
                locationId: unit.GetWorker() == null || unit.GetWorker().GetCurrentWorkingRoomBase() == null ? 0: unit.GetWorker().GetCurrentWorkingRoomBase().Id,
                currentStats: unit.GetStats().GetCurrentStatValues().ToList(),
                equipmentSlots: UnitSlotsToProto(unit),
                baseEquipments: UnitEquipmentsToProto(unit),
                queueCount: 0,
                acceptedSlots: AcceptedSlotsToProto(unit));
            return entry;
        }

        /// <summary>
        /// Ignores the unit and always returns the same five slots, armor, weapon and three supply
        /// slots, each with value 0.
        /// </summary>
        private static IList<UnitEntry.Types.EquipmentSlot> AcceptedSlotsToProto(Unit unit) {
            var list = new List<UnitEntry.Types.EquipmentSlot>();
            list.Add(new UnitEntry.Types.EquipmentSlot(EquipmentType.ARMOR_EQUIPMENT, 0));
            list.Add(new UnitEntry.Types.EquipmentSlot(EquipmentType.WEAPON_EQUIPMENT, 0));
            list.Add(new UnitEntry.Types.EquipmentSlot(EquipmentType.SUPPLY_EQUIPMENT_1, 0));
            list.Add(new UnitEntry.Types.EquipmentSlot(EquipmentType.SUPPLY_EQUIPMENT_2, 0));
            list.Add(new UnitEntry.Types.EquipmentSlot(EquipmentType.SUPPLY_EQUIPMENT_3, 0));
            return list;
        }

        private static IList<EquipmentEntry> UnitEquipmentsToProto(Unit unit) {
            var list = new List<EquipmentEntry>();
            foreach (var item in unit.GetDefaultEquipmentContainer()) {
                list.Add(item.EquipmentEntry);
            }
            return list;
        }

        /// <summary>
        /// Each item in the equipment container becomes one slot holding its entry, index and
        /// count.
        /// </summary>
        private static IList<UnitEquipmentSlot> UnitSlotsToProto(Unit unit) {
            var list = new List<UnitEquipmentSlot>();
            foreach (var item in unit.GetEquipmentContainer()) {
                var slot = new UnitEquipmentSlot(item.EquipmentEntry, item.Index, item.Count);
                list.Add(slot);
            }
            return list;
        }
    }
}
