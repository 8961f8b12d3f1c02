/*
 * Records that a custom effect type should be shown for a unit id, at the event's type and time.
 */
using Sh.Settings;

namespace BattleEmulation
{
    public class BattleEventShowCustomEffect : BattleEvent
    {
        public int UnitId { get; private set; }
        public CustomEffectType EffectType { get; private set; }

        public void Init(BattleEventType type, double time, int unitId, CustomEffectType effectType)
        {
            UnitId = unitId;
            EffectType = effectType;

            Init(type, time);
        }
    }
}
