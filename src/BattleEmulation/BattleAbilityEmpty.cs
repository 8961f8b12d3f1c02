namespace BattleEmulation
{
    /// <summary>
    /// An ability with no effect of its own: it only lasts its Duration, for its sub-abilities and
    /// triggers.
    /// </summary>
    public class BattleAbilityEmpty : BattleUnitAbility
    {
        public override bool Process()
        {
            _battleEffectAbility.Apply();
            return true;
        }
    }
}
