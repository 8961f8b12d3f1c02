/*
 * Records a unit's death by unit id, with the type and time passed to the base Init.
 */
using Sh.ServerInteraction;

namespace BattleEmulation
{
    public class BattleEventUnitDeath : BattleEvent
    {
        public int UnitId { get; protected set; }
        public Vector2d CurPos { get; protected set; }

        public void Init(BattleEventType type, double time, int unitId)
        {
            UnitId = unitId;

            Init(type, time);
        }
    }
}
