namespace BattleEmulation
{
    /// <summary>
    /// Turns the player's spell that triggered it back on the player: the calculator replays it
    /// through the defender-side player object.
    /// </summary>
    public class BattleAbilityRefundSpell : BattleUnitAbility
    {
        public override bool Process()
        {
            var spell = _battleEffectAbility.DependedAbilityData;
            if (spell == null)
                return false;

            _battleCalculator.RefundPlayerAbility(spell.ObjectAbilityId);
            _battleEffectAbility.Apply();
            return true;
        }
    }
}
