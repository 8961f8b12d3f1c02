using System.Collections.Generic;
using Sh;
using Sh.Settings;

/// <summary>
/// The game settings the battle emulation reads: mobs and the battle, ability, defence,
/// equipment, stat and gemstone helpers. Sh.BattleDataProvider implements it over DataHelper.
/// </summary>
public interface IBattleDataProvider
{
    DataHelperBattle BattleData { get; }
    DataHelperAbility AbilityData { get; }
    DataHelperDefence Defence { get; }
    DataHelperEquipment EquipmentData { get; }
    DataHelperStat StatData { get; }
    DataHelperGemstones GemstonesData { get; }

    MobSettings GetMobSettings(int id);
}
