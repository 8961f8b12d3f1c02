/*
 * A test that gives each side one ability, records the battle time of each applied use, and fails
 * as soon as a use follows the same ability's previous use by less than 1.0 seconds. It passes
 * once battle time reaches 15 and both abilities have been applied at least once.
 */
namespace BattleTest
{
    /// <summary>
    /// Checks that abilities configured with zero cooldown are not applied again within one second
    /// of their previous recorded use.
    /// </summary>
    class ZeroCooldownTest : BattleTestCase
    {
        /// <summary>
        /// A value of 0 means "not cast yet", so a cast recorded at exactly battle time 0 is
        /// indistinguishable from no cast.
        /// </summary>
        private double _ability1CastTime;
        private double _ability2CastTime;

        public ZeroCooldownTest()
        {}

        protected override void SetTestDescription()
        {
            TestDescription = "Абилки с настроенным кд 0 должны кастоваться не чаще чем раз в 1 сек.";
        }

        protected override void SetBattleUnits()
        {
            AddUnit(Side.ATTACKER, "FIGHTER/100", string.Empty, "7770071");
            AddUnit(Side.DEFENDER, "FIGHTER/100", string.Empty, "7770072");
        }

        protected override void ExecuteTest()
        {
            CheckAbilityUse(1, 7770071);
            CheckAbilityUse(2, 7770072);

            // Both cast times must be non-zero, so a run where either ability never fires does not
            // pass here.
            if (GetBattleTime() >= 15 && _ability1CastTime != 0 && _ability2CastTime != 0)
            {
                Finish(true);
            }
        }

        /// <summary>
        /// Unit id 1 uses the first cast-time field and any other id uses the second. For example,
        /// casts at 3.2 and then 3.9 give a gap of 0.7, which is below 1.0, so the test finishes
        /// with failure.
        /// </summary>
        private void CheckAbilityUse(int unitId, int abilityId)
        {
            if (UnitAppliedAbility(unitId, abilityId))
            {
                if (unitId == 1)
                {
                    // The cast time is updated on every cast, so each cast is measured against
                    // the previous one.
                    if (_ability1CastTime != 0)
                    {
                        if (GetBattleTime() - _ability1CastTime < 1.0)
                        {
                            Finish(false);
                        }
                        _ability1CastTime = GetBattleTime();
                    }
                    else
                    {
                        _ability1CastTime = GetBattleTime();
                    }
                }
                else
                {
                    if (_ability2CastTime != 0)
                    {
                        if (GetBattleTime() - _ability2CastTime < 1.0)
                        {
                            Finish(false);
                        }
                        _ability2CastTime = GetBattleTime();
                    }
                    else
                    {
                        _ability2CastTime = GetBattleTime();
                    }
                }
            }
        }
    }
}
