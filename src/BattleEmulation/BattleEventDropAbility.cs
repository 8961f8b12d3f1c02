/*
 * Records that the ability with an object ability id was dropped for a unit id.
 */
namespace BattleEmulation
{
    public class BattleEventDropAbility : BattleEvent
    {
        public int ObjectAbilityId { get; private set; }
        public int UnitId { get; private set; }

        public void Init(BattleEventType type, double time, int objectAbilityId, int unitId)
        {
            ObjectAbilityId = objectAbilityId;
            UnitId = unitId;

            Init(type, time);
        }
    }
}
