/*
 * Records the end of a unit's movement with its final position and whether the move was a
 * teleport.
 */
namespace BattleEmulation
{
    public class BattleEventMoveDone : BattleEvent
    {
        public int UnitId { get; protected set; }
        public Vector2d CurPos { get; protected set; }
        public bool Teleport { get; protected set; }

        public void Init(BattleEventType type, double time, int unitId, Vector2d curPos, bool teleport)
        {
            UnitId = unitId;
            CurPos = curPos;
            Teleport = teleport;

            Init(type, time);
        }
    }
}
