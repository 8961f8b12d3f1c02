/*
 * Holds a single server ObjectTurn record as a public read-only field.
 */
using Sh.ServerInteraction;

namespace Sh.Battle
{
    public class BattleTurn
    {
        public readonly ObjectTurn _data;

        public BattleTurn(ObjectTurn data)
        {
            _data = data;
        }
    }
}
