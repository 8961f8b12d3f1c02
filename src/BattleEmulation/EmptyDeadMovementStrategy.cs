/*
 * Dead-unit handling that does nothing with the units it is given.
 */
namespace BattleEmulation
{
    public class EmptyDeadMovementStrategy : IDeadUnitManagementStrategy
    {
        public void AddUnit(BattleUnit unit) {}
        public void OnFightReady() {}
    }
}
