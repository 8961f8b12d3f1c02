/*
 * A one-unit-per-side battle test that counts the ticks on which attacker unit 1 is reported to
 * have used ability 7770031. Once battle time reaches 160, it halves the count and passes only if
 * the result lies between 50 and 104 inclusive.
 */
namespace BattleTest
{
    class UseChanceTest : BattleTestCase
    {
        /// <summary>
        /// Incremented at most once per ExecuteTest call, so it counts calls that saw a use, not
        /// separate uses within one call.
        /// </summary>
        private int _useCount = 0;

        private const float _testDuration = 160;

        private const int _expectedUseCountMin = 50;
        private const int _expectedUseCountMax = 104;

        public UseChanceTest()
        {}

        protected override void SetTestDescription()
        {
            TestDescription = "Здесь описание теста";
        }

        protected override void SetBattleUnits()
        {
            AddUnit(Side.ATTACKER, "FIGHTER/100", string.Empty, "7770031, 7770032");
            AddUnit(Side.DEFENDER, "FIGHTER/100", string.Empty, string.Empty);
        }

        protected override void SetAdditionalData()
        {
            // Adds to whatever timeout the base class already set rather than replacing it.
            TestTimeOut += 179;
        }

        protected override void ExecuteTest()
        {
            if (UnitUsedAbility(1, 7770031))
            {
                _useCount++;
            }

            if (GetBattleTime() >= _testDuration)
            {
                // Integer halving drops the remainder before the range check: a raw count of 101
                // becomes 50 and passes, while 99 becomes 49 and fails the minimum check.
                _useCount /= 2;
                if(_useCount >= _expectedUseCountMin)
                {
                    if(_useCount <= _expectedUseCountMax)
                    {
                        Finish(true);
                    }
                    else
                    {
                        Finish(false, "Ожидалось максимальное кол-во использований " + _expectedUseCountMax 
                            +", фактических использований " + _useCount);
                    }
                }
                else
                {
                    Finish(false, "Ожидалось минимальное кол-во использований " + _expectedUseCountMin
                            + ", фактических использований " + _useCount);
                }
            }
        }
    }
}
