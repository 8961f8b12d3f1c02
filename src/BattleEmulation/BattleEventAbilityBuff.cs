/*
 * Records a buff event by caster, target and ability id. Subclass Init fills these ids and then
 * calls the base Init. Modifiers stay null until SetModifiers stores the given dictionary
 * reference, so later changes to that dictionary show up in the event.
 */
using System.Collections.Generic;
using Sh.Settings;

namespace BattleEmulation
{
    public class BattleEventAbilityBuff : BattleEvent
    {
        public int UnitId { get; protected set; }
        public int TargetId { get; protected set; }
        public int AbilityId { get; protected set; }
        public Dictionary<UnitStat, double> Modifiers { get; protected set; }

        public void Init(BattleEventType type, double time, int unitId, int targetId, int abilityId)
        {
            UnitId = unitId;
            TargetId = targetId;
            AbilityId = abilityId;

            Init(type, time);
        }

        public void SetModifiers(Dictionary<UnitStat, double> modifiers)
        {
            Modifiers = modifiers;
        }
    }
}
