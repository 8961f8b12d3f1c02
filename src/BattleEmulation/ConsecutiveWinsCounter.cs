/*
 * Keeps a signed streak of zone wins: positive counts attacker wins in a row, negative counts
 * defender wins, and a win by the other side restarts the streak at one in its own direction.
 */
using System;
using static Sh.ServerInteraction.BattleObject.Types;
using Sh.Settings;

namespace BattleEmulation
{
    class ConsecutiveWinsCounter
    {
        private int _consecutiveWins;

        public ConsecutiveWinsCounter()
        {
        }

        public void HandleWin(Side winnerSide)
        {
            int winsSign = winnerSide == Side.ATTACKER ? 1 : -1;
            // Example: at 3, a defender win resets to 0 and then adds -1, so the streak becomes
            // -1.
            if (_consecutiveWins != 0 && Math.Sign(winsSign) != Math.Sign(_consecutiveWins))
            {
                _consecutiveWins = 0;
            }

            _consecutiveWins += winsSign;
        }

        public int GetConsecutiveWins()
        {
            return _consecutiveWins;
        }
    }
}
