/*
 * Wraps a battle unit for the crusade, pairing it with an id, an owner, its abilities, a power
 * value and stats built from the unit; health reads and writes go through those stats.
 */
using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Units.Power;
using Sh.Units.Stats;

namespace Sh.Crusade
{
    public class CrusadeUnitWrapper
    {
        public CrusadeUnitWrapper(int id, string owner, BattleUnit unit, IList<AbilityEntry> abilities, bool isMercenary)
        {
            Id = id;
            Owner = owner;
            Unit = unit;
            Abilities = abilities;
            // Mercenaries read power from their mob settings, indexed by MobLevel - 1, so level 1
            // takes the first entry; other units have it calculated from the unit.
            if (!isMercenary)
                Power = new BattleUnitPowerCalculator(unit, DataHelper.BattleDataProvider).Calculate();
            else
                Power = DataHelper.GetMobSettings(unit.SourceId).PowerList[unit.MobLevel - 1];

            IsMercenary = isMercenary;
            UnitStats = UnitStats.CreateFromBattleUnit(unit, DataHelper.StatData, DataHelper.Gemstones);
        }
        
        public BattleUnit Unit { get; private set; }
        public int Id { get; private set; }
        public string Owner { get; private set; }
        public UnitStats UnitStats { get; private set; }
        public IList<AbilityEntry> Abilities { get; private set; }

        public int Health => UnitStats.GetCurrent(UnitStat.HEALTH).ExactInt();
        public int MaxHealth => UnitStats.GetBaseWithModifiers(UnitStat.HEALTH).ExactInt();
        public bool IsDead => Health <= 0;
        public int Power { get; private set; }

        public bool IsMercenary { get; private set; }

        public void UpdateHealth(int health)
        {
            // Only the difference is applied: current 80 and target 50 give a delta of -30; an
            // equal target changes nothing.
            var delta = health - UnitStats.GetCurrent(UnitStat.HEALTH).ExactInt();
            if (delta != 0)
                UnitStats.DeltaCurrent(UnitStat.HEALTH, delta, true);
        }
    }

}
