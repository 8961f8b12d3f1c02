/*
 * Adds no behaviour to BattleObject and only forwards the calculator to the base constructor.
 */
namespace BattleEmulation {
    public class BattleDefenceObject : BattleObject
    {
        public BattleDefenceObject(BattleCalculator battleCalculator): base(battleCalculator) { }
    }
}
