using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.Units.Stats;

namespace Sh.Units.Power
{
    /// <summary>
    /// What a fighter's power is made of: the power its fighter level gives (the hidden stats
    /// table) and the power of the equipment it wears (the middle of each item's power range).
    /// Subclasses fill the stats and items from a unit, an entry or a battle object.
    /// </summary>
    public abstract class PowerDataProvider
    {
        protected readonly IBattleDataProvider _dataProvider;
        protected IList<EquipmentEntry> _defaultItems;
        protected IList<EquipmentEntry> _equipments;
        protected UnitStats _stats;

        protected PowerDataProvider(IBattleDataProvider dataProvider)
        {
            _dataProvider = dataProvider;
        }

        public int GetPower()
        {
            int fighter = _stats.GetBase(UnitStat.FIGHTER).ExactInt();
            int power = _dataProvider.StatData.GetUnitPower(fighter);
            foreach (EquipmentEntry entry in _equipments ?? Enumerable.Empty<EquipmentEntry>())
            {
                Equipment equipment = _dataProvider.EquipmentData.GetEquipment(entry.EquipmentId);
                if (equipment != null && equipment.HasPower)
                    power += (equipment.Power.Min + equipment.Power.Max) / 2;
            }
            return power;
        }
    }

    /// <summary>
    /// Calculates a fighter's power from the data its provider gathers.
    /// </summary>
    public abstract class PowerCalculator
    {
        protected readonly IBattleDataProvider _battleDataProvider;

        protected PowerCalculator(IBattleDataProvider provider)
        {
            _battleDataProvider = provider;
        }

        protected abstract PowerDataProvider CreateDataProvider();

        public int Calculate()
        {
            return CreateDataProvider().GetPower();
        }
    }
}
