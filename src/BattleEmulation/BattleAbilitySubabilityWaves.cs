namespace BattleEmulation
{
    /// <summary>
    /// Sends the ability's sub-abilities out from the object it landed on, with that object as
    /// their main target and the parent's result as their depended value.
    /// </summary>
    public class BattleAbilitySubabilityWaves : BattleAbility
    {
        public override bool Process()
        {
            _battleEffectAbility.Apply();
            _battleEffectAbility.Caster.CheckSubAbilities(_battleEffectAbility.AbilityData, _battleEffectAbility.DependedValue,
                _battleObject, true, _battleEffectAbility.Targets, _battleEffectAbility.Context);
            return true;
        }
    }
}
