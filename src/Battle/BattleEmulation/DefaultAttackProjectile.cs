/*
 * A basic-attack projectile whose source is also its emitter, with its speed read from the
 * ability's default-attack extension. The source's buffs are read once at construction, and that
 * list is passed to every application of the attack. On hit, an area ability that is not
 * multi-projectile strikes each living unit in the area except units returned by the target's
 * EnemyUnits(); every other ability strikes only the target.
 */
using System.Collections.Generic;
using System.Linq;
using BattleEmulation;
using Sh.Settings;

namespace Battle.BattleEmulation {
    public class DefaultAttackProjectile: SimpleBattleProjectileBase {
        private readonly IList<BattleEffectAbility> _cachedSourceBuffs;

        public DefaultAttackProjectile(BattleObject sourceObject, BattleUnit targetUnit, 
                            BattleAbilityData abilityData, BattleCalculator battleCalculator)
            : base(sourceObject, sourceObject, targetUnit, abilityData, battleCalculator) {
            _cachedSourceBuffs = sourceObject.GetEffectAbilitiesByType(Sh.Settings.Ability.Types.Type.BUFF);
            _projectileSpeed = abilityData.Ability.GetExtension<DefaultAttackAbility>(DefaultAttackAbility.Ext).ProjectileSpeed;
        }

        protected override void ProcessHit() {
            var sourceUnit = SourceObject;
            var targetUnit = TargetUnit;

            var attackAbility = AbilityData.Ability.GetExtension<DefaultAttackAbility>(DefaultAttackAbility.Ext);
            if (AbilityData.Ability.HasArea && !attackAbility.MultiProjectile) {
                var units = _battleCalculator.GetUnitsInCircle(targetUnit.CurPos, AbilityData.Ability.Area);
                
                // Units the target counts as enemies are dropped from the circle result, so the
                // splash lands only on the units that remain.
                foreach (var unit in targetUnit.EnemyUnits()) {
                    if (units.Contains(unit)) {
                        units.Remove(unit);
                    }
                }

                foreach (var unit in units)
                    if (unit.IsAlive()) sourceUnit.ApplyAttackAbility(unit, AbilityData, _cachedSourceBuffs);
            }
            else {
                sourceUnit.ApplyAttackAbility(targetUnit, AbilityData, _cachedSourceBuffs);
            }            
        }
    }
}
