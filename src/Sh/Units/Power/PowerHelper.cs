using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Units.Stats;

namespace Sh.Units.Power
{
    /// <summary>
    /// Power of units, squads and mobs as the game shows it. A mob's power is the one its
    /// settings give for its level, or is calculated when they give none.
    /// </summary>
    public static class PowerHelper
    {
        private class UnitDataProvider : PowerDataProvider
        {
            public UnitDataProvider(Unit unit, IBattleDataProvider dataProvider) : base(dataProvider)
            {
                _defaultItems = unit.GetDefaultEquipmentContainer().Select(item => item.EquipmentEntry).ToList();
                _equipments = unit.GetEquipmentContainer().Select(item => item.EquipmentEntry).ToList();
                _stats = unit.GetStats();
            }
        }

        private class UnitEntryDataProvider : PowerDataProvider
        {
            public UnitEntryDataProvider(UnitEntry entry, IBattleDataProvider dataProvider) : base(dataProvider)
            {
                _defaultItems = entry.BaseEquipmentsList;
                _equipments = entry.SlotsList.Select(slot => slot.Equipment).ToList();
                _stats = UnitStats.CreateFromEntry(entry, dataProvider.StatData, dataProvider.GemstonesData);
            }
        }

        /// <summary>
        /// forBattle counts the unit as it fights; a location unit fights with what it has, so both
        /// give the same power.
        /// </summary>
        public static int FromUnit(Unit unit, bool forBattle)
        {
            return new UnitDataProvider(unit, DataHelper.BattleDataProvider).GetPower();
        }

        public static int FromUnitEntry(UnitEntry entry)
        {
            return new UnitEntryDataProvider(entry, DataHelper.BattleDataProvider).GetPower();
        }

        public static int FromSquad(IEnumerable<UnitEntry> units)
        {
            return units.Sum(FromUnitEntry);
        }

        public static int FromBattleObject(BattleObject battleObject)
        {
            return new BattleObjectPowerCalculator(battleObject, DataHelper.BattleDataProvider).Calculate();
        }

        public static int FromMob(BattleObject mob)
        {
            MobSettings settings = DataHelper.GetMobSettings(mob.Unit.SourceId);
            return settings == null || settings.PowerList.Count < mob.Unit.MobLevel || mob.Unit.MobLevel < 1
                ? FromBattleObject(mob)
                : settings.PowerList[mob.Unit.MobLevel - 1];
        }

        /// <summary>
        /// The power one more point of the stat would add: only the fighter level gives power.
        /// </summary>
        public static int PowerPerTrainedStat(Unit unit, UnitStat stat)
        {
            if (stat != UnitStat.FIGHTER)
                return 0;
            int fighter = unit.GetStats().GetBase(UnitStat.FIGHTER).ExactInt();
            return DataHelper.StatData.GetUnitPower(fighter + 1) - DataHelper.StatData.GetUnitPower(fighter);
        }
    }
}
