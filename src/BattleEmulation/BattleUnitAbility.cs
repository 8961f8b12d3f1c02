/*
 * An ability tied to a battle unit. Init keeps the owning object cast with as, which gives null
 * when the object is not a BattleUnit. Process always returns false. Stop does nothing once the
 * effect is already stopped. Otherwise it makes the unit drop its attack target when the ability's
 * DropAttackTarget is set, and then runs the base stop.
 */
namespace BattleEmulation
{
    public class BattleUnitAbility : BattleAbility
    {
        protected BattleUnit _unit;

        public override void Init(BattleObject battleObject, BattleCalculator battleCalculator, BattleEffectAbility battleEffectAbility)
        {
            base.Init(battleObject, battleCalculator, battleEffectAbility);

            _unit = _battleObject as BattleUnit;
        }

        public override bool Process()
        {
            return false;
        }

        public override void Stop()
        {
            if (_battleEffectAbility.Stopped) return;

            // This check runs before base.Stop().
            if (_battleEffectAbility.AbilityData.Ability.DropAttackTarget)
                _unit.DropAttackTarget();

            base.Stop();
        }
    }
}
