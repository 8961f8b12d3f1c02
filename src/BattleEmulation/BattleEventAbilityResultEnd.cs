/*
 * Records the end of an ability's result on a target, naming the ability and its instance id. Init
 * fills these and then calls the base Init.
 */
namespace BattleEmulation
{
    public class BattleEventAbilityResultEnd : BattleEvent
    {
        public int TargetId { get; protected set; }
        public int AbilityId { get; protected set; }
        public int AbilityInstanceId { get; protected set; }

        public void Init(int targetId, BattleEventType type, double time, int abilityId, int abilityInstanceId)
        {
            TargetId = targetId;
            AbilityId = abilityId;
            AbilityInstanceId = abilityInstanceId;

            Init(type, time);
        }
    }
}
