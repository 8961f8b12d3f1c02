/*
 * Flips a living unit to the other side when processed and flips it back when stopped, asking the
 * calculator to refresh targets after each change.
 */
namespace BattleEmulation
{
    /// <summary>
    /// Mind control: the unit fights for the other side until the effect ends.
    /// </summary>
    public class BattleAbilityInvertUnitSide : BattleUnitAbility
    {
        public override bool Process()
        {
            // A dead or dying unit is not converted.
            if (!_unit.IsAlive() || _unit.IsDying())
                return false;

            _unit.InverseSide();
            _battleCalculator.UpdateTargetsRequired();
            _battleEffectAbility.Apply();
            return true;
        }

        public override void Stop()
        {
            // Once the effect is stopped, a further Stop does not recover the side again.
            if (_battleEffectAbility.Stopped)
                return;

            _unit.RecoverSide();
            _battleCalculator.UpdateTargetsRequired();
            _battleEffectAbility.ChangeEndTime(_battleCalculator.BattleTime);
            base.Stop();
        }
    }
}
