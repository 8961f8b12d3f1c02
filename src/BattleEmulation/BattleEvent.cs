/*
 * Holds the base fields of a battle event, its type and time. These are set through Init, which
 * can be called again to overwrite an existing instance.
 */
namespace BattleEmulation
{
    public class BattleEvent
    {
        public double Time { get; private set; }
        public BattleEventType Type { get; private set; }

        public void Init(
            BattleEventType type,
            double time)
        {
            Type = type;
            Time = time;
        }
    }
}
