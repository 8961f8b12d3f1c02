/*
 * Records a zone change for a side with a wave number. In Init the side comes before the time,
 * unlike the base order.
 */
using Sh.ServerInteraction;

namespace BattleEmulation
{
    public class BattleEventChangeZone : BattleEvent
    {
        public int WaveNum { get; protected set; }
        public Sh.ServerInteraction.BattleObject.Types.Side Side { get; protected set; }
 
        public void Init(BattleEventType type, Sh.ServerInteraction.BattleObject.Types.Side side, double time, int waveNum)
        {
            WaveNum = waveNum;
            Side = side;

            Init(type, time);
        }
    }
}
