/*
 * Records that a unit id was destroyed at the event's time.
 */
namespace BattleEmulation
{
    public class BattleEventUnitDestroy : BattleEvent
    {
        public int UnitId { get; protected set; }

        public void Init(BattleEventType type, double time, int unitId)
        {
            UnitId = unitId;

            Init(type, time);
        }
    }
}
