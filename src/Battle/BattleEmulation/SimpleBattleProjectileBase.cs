/*
 * Supplies projectile flight timing. The constructor records the battle time and the emitter's
 * position at launch. Each Process call recomputes arrival from the distance between that start
 * point and the edge of the target's current position, divided by the speed, so a moving target
 * changes the hit time. The subclass's ProcessHit runs once, on the first call whose time reaches
 * that arrival.
 */
using BattleEmulation;

namespace Battle.BattleEmulation {
    public abstract class SimpleBattleProjectileBase : IBattleProjectile {
        protected readonly BattleCalculator _battleCalculator;
        /// <summary>
        /// Left at 0 by this constructor. Subclass constructors set it after the base constructor
        /// returns.
        /// </summary>
        protected double _projectileSpeed;

        private readonly double _startTime;
        private readonly Vector2d _startPos;

        protected SimpleBattleProjectileBase(
            BattleObject sourceObject, BattleObject emitterObject, BattleUnit targetUnit, 
            BattleAbilityData abilityData, BattleCalculator battleCalculator) {

            SourceObject = sourceObject;
            EmitterObject = emitterObject;
            TargetUnit = targetUnit;
            AbilityData = abilityData;
            _battleCalculator = battleCalculator;

            _startTime = battleCalculator.BattleTime;
            _startPos = EmitterObject.CurPos;
        }

        public BattleObject SourceObject { get; private set; }
        public BattleObject EmitterObject { get; private set; }
        public BattleUnit TargetUnit { get; private set; }
        public BattleAbilityData AbilityData { get; private set; }
        public bool Hit { get; private set; }

        public void Process(double time) {
            if (Hit)
                return;

            // Example: start time 10, centre distance 5 and radius 1 give a distance of 4; at
            // speed 2 the hit comes at time 12. A start inside the radius makes the distance
            // negative, so the hit is due at once.
            var distance = (TargetUnit.CurPos - _startPos).magnitude - TargetUnit.Radius;
            var hitTime = _startTime + (distance / _projectileSpeed);

            if (time < hitTime)
                return;

            // Set before ProcessHit, so a call made during or after the hit returns early and
            // cannot apply the hit twice.
            Hit = true;
            ProcessHit();
        }

        protected abstract void ProcessHit();
    }
}
