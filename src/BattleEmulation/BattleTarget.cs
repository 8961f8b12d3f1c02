/*
 * Holds what an ability is aimed at, either a map position or a battle object, together with the
 * target settings that chose it.
 */
using Sh.Settings;
using Sh.ServerInteraction;

namespace BattleEmulation
{
    public class BattleTarget
    {
        public BattleTarget(TargetSettings targetSettings, Vector2d pos)
        {
            TargetPos = pos;
            TargetSettings = targetSettings;
        }

        public BattleTarget(TargetSettings targetSettings, BattleObject targetObject)
        {
            TargetObject = targetObject;
            TargetSettings = targetSettings;
        }

        /// <summary>
        /// Null when the target was built from a position.
        /// </summary>
        public BattleObject TargetObject { get; private set; }

        public Vector2d TargetPos { get; private set; }

        public TargetSettings TargetSettings { get; private set; }
    }
}
