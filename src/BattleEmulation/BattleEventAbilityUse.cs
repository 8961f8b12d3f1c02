/*
 * Records that a unit used an ability on a BattleTarget. Init stores the unit, target and ability
 * id and then calls the base Init.
 */
namespace BattleEmulation
{
    public class BattleEventAbilityUse : BattleEvent
    {
        public int UnitId { get; protected set; }
        public BattleTarget Target { get; protected set; }

        public int AbilityId { get; protected set; }

        public void Init(BattleEventType type, double time, int unitId, BattleTarget target, int abilityId)
        {
            UnitId = unitId;
            Target = target;
            AbilityId = abilityId;

            Init(type, time);
        }
    }
}
