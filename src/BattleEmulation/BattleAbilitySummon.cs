namespace BattleEmulation
{
    /// <summary>
    /// Attached to the summoner once the mobs are placed; its targets are the summoned ids and its
    /// result is their number.
    /// </summary>
    public class BattleAbilitySummon : BattleAbility
    {
        public override bool Process()
        {
            _battleEffectAbility.ResultValue = _battleEffectAbility.Targets.Count;
            _battleEffectAbility.Apply();
            return true;
        }
    }
}
