/*
 * Records the start of an ability's result for a unit, a target and an ability id. Init sets these
 * and then calls the base Init.
 */
namespace BattleEmulation
{
    public class BattleEventAbilityResultBegin : BattleEvent
    {
        public int UnitId { get; protected set; }
        public int AbilityId { get; protected set; }
        public BattleTarget Target { get; protected set; }

        public void Init(int id, BattleEventType type, double time, BattleTarget target, int abilityId)
        {
            UnitId = id;
            AbilityId = abilityId;
            Target = target;

            Init(type, time);
        }
    }
}
