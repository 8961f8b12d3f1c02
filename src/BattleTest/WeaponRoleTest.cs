/*
 * A test that gives three attackers one ability each and checks, on every tick, that each
 * ability's reported target equals a fixed expected target id. Four defenders with different
 * setups are the candidate targets. ExecuteTest only ever fails the test, so a pass depends on
 * IsPassedOnTimeOut being set in SetAdditionalData.
 */
namespace BattleTest
{
    class WeaponRoleTest : BattleTestCase
    {
        /// <summary>
        /// The expected values are compared directly with the target id returned by
        /// GetUnitAbilityTarget.
        /// </summary>
        private const int _expectedUnit1Target = 5;
        private const int _expectedUnit2Target = 4;
        private const int _expectedUnit3Target = 7;

        public WeaponRoleTest()
        {}

        protected override void SetTestDescription()
        {
            TestDescription = "Абилки используются только в соответствии с прописанным Weapon role";
        }

        protected override void SetBattleUnits()
        {
            AddUnit(Side.ATTACKER, "FIGHTER/100", string.Empty, "7770039");
            AddUnit(Side.ATTACKER, "FIGHTER/100", string.Empty, "7770040");
            AddUnit(Side.ATTACKER, "FIGHTER/100", string.Empty, "7770041");

            AddUnit(Side.DEFENDER, "FIGHTER/100, HEALTH/10000", "7004", string.Empty);
            AddUnit(Side.DEFENDER, "FIGHTER/100", "5004", string.Empty);
            AddUnit(Side.DEFENDER, "FIGHTER/100", "6012", string.Empty);
            AddUnit(Side.DEFENDER, "FIGHTER/80", "6008", string.Empty);
        }

        protected override void SetAdditionalData()
        {
            // ExecuteTest never calls Finish(true), so without this flag reaching the timeout
            // would not count as a pass.
            IsPassedOnTimeOut = true;
        }

        protected override void ExecuteTest()
        {
            CheckTarget(1, 7770039, _expectedUnit1Target);
            CheckTarget(2, 7770040, _expectedUnit2Target);
            CheckTarget(3, 7770041, _expectedUnit3Target);
        }

        /// <summary>
        /// When GetUnitAbilityTarget returns false (no target reported yet), nothing is checked. A
        /// mismatch fails the test with a message naming the unit, the expected target and the
        /// actual target.
        /// </summary>
        private void CheckTarget(int unitId, int abilityId, int expectedTarget)
        {
            int actualTarget;
            if (GetUnitAbilityTarget(unitId, abilityId, out actualTarget))
            {
                if (actualTarget != expectedTarget)
                {
                    Finish(false, "Для юнита " + unitId + " ожидалась цель " + expectedTarget + ", но цель " + actualTarget);
                }
            }
        }
    }
}
