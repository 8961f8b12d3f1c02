/*
 * Records a unit's new maximum health value at a given time.
 */
namespace BattleEmulation
{
    public class BattleEventUnitMaxHealthChanged : BattleEvent
    {
        public int UnitId { get; private set; }
        public int MaxHealth { get; private set; }
        
        public void Init(BattleEventType type, double time, int unitId, int maxHealth)
        {
            UnitId = unitId;
            MaxHealth = maxHealth;

            Init(type, time);
        }
    }
}
