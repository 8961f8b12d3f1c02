/*
 * Records the outcome of an ability in up to three calls. Init sets the caster (stored as UnitId),
 * an optional emitter id, the target, the ability, the type and the time. SetResult adds the
 * result code and the ability instance id. SetData adds the damage and heal amounts. Any of these
 * values stays at its default until its setter runs.
 */
using Sh.ServerInteraction;

namespace BattleEmulation
{
    public class BattleEventAbilityResult : BattleEvent
    {
        public int UnitId { get; private set; }
        public int? EmitterId { get; private set; }
        public int TargetId { get; private set; }
        public int AbilityId { get; private set; }
        public int AbilityInstanceId { get; private set; }
        public AbilityResultAction.Types.Result Result { get; private set; }
        public Damage Damage { get; private set; }
        public int Heal { get; private set; }

        /// <summary>
        /// casterId becomes UnitId. A null emitterId leaves EmitterId without a value.
        /// </summary>
        public void Init(int casterId, BattleEventType type, double time, int? emitterId, int targetId, int abilityId)
        {
            UnitId = casterId;
            EmitterId = emitterId;
            TargetId = targetId;
            AbilityId = abilityId;

            Init(type, time);
        }

        public void SetResult(AbilityResultAction.Types.Result result, int abilityInstanceId)
        {
            Result = result;
            AbilityInstanceId = abilityInstanceId;
        }

        public void SetData(Damage damage, int heal)
        {
            Damage = damage;
            Heal = heal;
        }
    }
}
