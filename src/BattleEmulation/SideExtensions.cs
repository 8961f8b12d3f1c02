/*
 * Maps each battle side to its opponent through an extension method on the server's side enum.
 */
using Side = Sh.ServerInteraction.BattleObject.Types.Side;

namespace BattleEmulation
{
    public static class SideExtensions
    {
        /// <summary>
        /// The opposing side; NO_SIDE stays NO_SIDE.
        /// </summary>
        public static Side Inverse(this Side side)
        {
            switch (side)
            {
                case Side.ATTACKER:
                    return Side.DEFENDER;
                case Side.DEFENDER:
                    return Side.ATTACKER;
                // Values other than the two fighting sides have no opponent and are returned as
                // given.
                default:
                    return side;
            }
        }
    }
}
