using Sh.Settings;

namespace BattleEmulation
{
    /// <summary>
    /// Bars the unit from being revived for the entry's BanDuration.
    /// </summary>
    public class BattleAbilityReviveBan : BattleUnitAbility
    {
        public override bool Process()
        {
            var entry = _battleEffectAbility.AbilityData.AbilityEntry.GetExtension(ReviveBanAbilityEntry.Ext);
            _unit.SetReviveBan(_battleCalculator.BattleTime + entry.BanDuration);
            _battleEffectAbility.Apply();
            return true;
        }
    }
}
