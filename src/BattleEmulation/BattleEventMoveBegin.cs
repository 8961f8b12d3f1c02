/*
 * Records the start of a unit's movement: the unit's position, direction, speed and a teleport
 * flag. Init sets these with the type and time, which go to the base Init.
 */
namespace BattleEmulation
{
    public class BattleEventMoveBegin : BattleEvent
    {
        public int UnitId { get; protected set; }
        public Vector2d CurPos { get; protected set; }
        public Vector2d Dir { get; protected set; }
        public double Speed { get; protected set; }
        public bool Teleport { get; protected set; }

        public void Init(BattleEventType type, double time, int unitId, Vector2d curPos, Vector2d dir,
            double speed, bool teleport)
        {
            UnitId = unitId;
            CurPos = curPos;
            Dir = dir;
            Speed = speed;
            Teleport = teleport;

            Init(type, time);
        }
    }
}
