/*
 * Turns the signed win streak into per-side damage and heal multipliers, which units look up
 * through GetDebuffMultiplier. Both sides start at 1 for both values and keep them until
 * UpdateDebuffModifier is given a streak. The side with the streak gets damage raised and heal
 * lowered. The other side gets damage lowered and heal left at 1.
 */
using static Sh.ServerInteraction.BattleObject.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BattleEmulation
{
    class ConsecutiveWinsDebuffProvider
    {
        private readonly IList<double> _debuffModifiers;

        private readonly Dictionary<Side, MultiplierPair> _currentMultipliers = new Dictionary<Side, MultiplierPair>
        {
            { Side.ATTACKER, new MultiplierPair { DamageMultiplier = 1, HealMultiplier = 1 } },
            { Side.DEFENDER, new MultiplierPair { DamageMultiplier = 1, HealMultiplier = 1 } },
        };

        public ConsecutiveWinsDebuffProvider(IList<double> debuffModifiers)
        {
            _debuffModifiers = debuffModifiers;
        }

        public void UpdateDebuffModifier(int winsCounter)
        {
            // With no modifiers configured, the multipliers keep their previous values, which are
            // 1 until a successful update.
            if (_debuffModifiers == null || _debuffModifiers.Count == 0)
            {
                return;
            }

            // Streak length minus one picks the entry, clamped to the last one. Example: modifiers
            // [0.1, 0.2] and streak 3 give index min(2, 1) = 1, so 0.2. The attacker gets damage
            // 1.2 and heal 0.8, and the defender gets damage 0.8 and heal 1.
            int winsCountIgnoringSign = Math.Abs(winsCounter) - 1;
            int debuffModifierIndex = Math.Min(winsCountIgnoringSign, _debuffModifiers.Count - 1);

            double debuffModifier = _debuffModifiers[debuffModifierIndex];
            _currentMultipliers[Side.ATTACKER] = new MultiplierPair
            {
                DamageMultiplier = 1 + Math.Sign(winsCounter) * debuffModifier,
                HealMultiplier = winsCounter <= 0 ? 1 : 1 - debuffModifier,
            };
            _currentMultipliers[Side.DEFENDER] = new MultiplierPair
            {
                DamageMultiplier = 1 - Math.Sign(winsCounter) * debuffModifier,
                HealMultiplier = winsCounter >= 0 ? 1 : 1 - debuffModifier,
            };
        }

        public double GetDebuffMultiplier(Side unitSide, bool heal)
        {
            return heal ? _currentMultipliers[unitSide].HealMultiplier : _currentMultipliers[unitSide].DamageMultiplier;
        }

        private class MultiplierPair
        {
            public double DamageMultiplier { get; set; }
            public double HealMultiplier { get; set; }
        }
    }
}
