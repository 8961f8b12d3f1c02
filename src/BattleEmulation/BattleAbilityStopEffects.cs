/*
 * Process ends each of the unit's other unstopped effects one by one, then applies itself and
 * always reports success.
 */
using System.Collections.Generic;

namespace BattleEmulation
{
    /// <summary>
    /// Ends every other effect running on the unit.
    /// </summary>
    public class BattleAbilityStopEffects : BattleUnitAbility
    {
        public override bool Process()
        {
            // The loop walks a copy, so stopping an effect can change the unit's own list without
            // breaking the enumeration.
            foreach (var effect in new List<BattleEffectAbility>(_unit.GetEffectAbilities()))
            {
                if (effect != _battleEffectAbility && !effect.Stopped)
                    _unit.StopEffectAbility(effect);
            }

            _battleEffectAbility.Apply();
            return true;
        }
    }
}
