namespace BattleEmulation
{
    /// <summary>
    /// An effect that acts only by being on the unit until its end time: the unit's own checks
    /// read it (silence blocks abilities, a changed attack target redirects attacks, a shield
    /// absorbs damage). Stop pulls the end time to now.
    /// </summary>
    public class BattleAbilityStatus : BattleUnitAbility
    {
        public override bool Process()
        {
            if (!_unit.IsAlive() || _unit.IsDying())
                return false;

            _battleEffectAbility.Apply();
            return true;
        }

        public override void Stop()
        {
            if (_battleEffectAbility.Stopped)
                return;

            _battleEffectAbility.ChangeEndTime(_battleCalculator.BattleTime);
            base.Stop();
        }
    }

    public class BattleAbilitySilence : BattleAbilityStatus
    {
    }

    public class BattleAbilityShield : BattleAbilityStatus
    {
    }

    /// <summary>
    /// The unit re-picks its attack target under the new target settings.
    /// </summary>
    public class BattleAbilityChangeTarget : BattleAbilityStatus
    {
        public override void Start()
        {
            base.Start();
            _unit.DropAttackTarget();
            _battleCalculator.UpdateTargetsRequired();
        }

        public override void Stop()
        {
            if (_battleEffectAbility.Stopped)
                return;

            _unit.DropAttackTarget();
            _battleCalculator.UpdateTargetsRequired();
            base.Stop();
        }
    }
}
