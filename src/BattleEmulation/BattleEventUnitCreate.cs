/*
 * Records a unit's creation: its id, prototype id, position, side and static flag, plus an
 * optional caster id. In Init the parameter order is pos, side, casterId, isStatic. This differs
 * from the order of the properties, so arguments must follow the signature.
 */
using Sh.ServerInteraction;

namespace BattleEmulation
{
    public class BattleEventUnitCreate : BattleEvent
    {
        public int UnitId { get; protected set; }
        public int ProtoId { get; protected set; }
        public Vector2d CurPos { get; protected set; }
        public int? CasterId { get; private set; }
        public Sh.ServerInteraction.BattleObject.Types.Side Side { get; private set; }
        public bool IsStatic { get; private set; }

        public void Init(BattleEventType type, double time, int unitId, int protoId, Vector2d pos, Sh.ServerInteraction.BattleObject.Types.Side side, 
            int? casterId, bool isStatic)
        {
            ProtoId = protoId;
            UnitId = unitId;
            CurPos = pos;
            CasterId = casterId;
            Side = side;
            IsStatic = isStatic;

            Init(type, time);
        }
    }
}
