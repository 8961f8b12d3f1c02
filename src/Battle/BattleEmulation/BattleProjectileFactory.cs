using BattleEmulation;

namespace Battle.BattleEmulation {
    /// <summary>
    /// Creates projectiles and hands each to the calculator, which announces it and starts
    /// processing it on the next step.
    /// </summary>
    public static class BattleProjectileFactory {
        public static DefaultAttackProjectile CreateDefaultAttackProjectile(BattleCalculator battleCalculator,
            BattleObject sourceObject, BattleUnit targetUnit, BattleAbilityData abilityData) {
            var projectile = new DefaultAttackProjectile(sourceObject, targetUnit, abilityData, battleCalculator);
            battleCalculator.AddProjectile(projectile);
            return projectile;
        }

        public static ChainProjectile CreateChainProjectile(BattleCalculator battleCalculator,
            BattleObject sourceObject, BattleObject emitterObject, BattleUnit targetUnit, BattleAbilityData abilityData) {
            var projectile = new ChainProjectile(sourceObject, emitterObject, targetUnit, abilityData, battleCalculator);
            battleCalculator.AddProjectile(projectile);
            return projectile;
        }
    }
}
