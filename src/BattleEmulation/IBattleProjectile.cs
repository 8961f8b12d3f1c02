namespace BattleEmulation
{
    /// <summary>
    /// A projectile in flight; the calculator processes it each step until it has hit.
    /// </summary>
    public interface IBattleProjectile
    {
        BattleObject SourceObject { get; }
        BattleObject EmitterObject { get; }
        BattleUnit TargetUnit { get; }
        BattleAbilityData AbilityData { get; }
        bool Hit { get; }

        void Process(double time);
    }
}
