/*
 * Records that a side gets a global debuff with a multiplier. Init stores both and then calls the
 * base Init.
 */
using Sh.ServerInteraction;

namespace BattleEmulation {
    public class BattleEventSetGlobalDebuff : BattleEvent {
        public Sh.ServerInteraction.BattleObject.Types.Side DebuffedSide { get; private set; }
        public double Multiplier { get; private set; }

        public void Init(BattleEventType type, double time, Sh.ServerInteraction.BattleObject.Types.Side side, double multiplier) {
            DebuffedSide = side;
            Multiplier = multiplier;

            Init(type, time);
        }
    }
}
