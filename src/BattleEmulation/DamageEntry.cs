/*
 * Holds one immutable hit of damage, with its type, amount and flags for critical, charged,
 * armor-bypassing and reflectable hits, all set once through the constructor.
 */
using System;
using UnityEngine;
using System.Linq.Expressions;
using Sh.Settings;

namespace BattleEmulation
{
    public struct DamageEntry
    {
        #region Readonly Values
        public readonly DamageType Type;
        public readonly int Value;
        public readonly bool IsCritical;
        public readonly bool IsCharged;
        public readonly bool BypassArmor;
        public readonly bool CanReflect;
        #endregion

        #region Constructor
        /// <summary>
        /// The parameter order differs from the field order: charged comes last, so callers pass it
        /// as the sixth argument.
        /// </summary>
        public DamageEntry(DamageType type, int value, bool crit, bool bypassArmor, bool reflect, bool charged)
        {
            Type = type;
            Value = value;
            IsCritical = crit;
            BypassArmor = bypassArmor;
            CanReflect = reflect;
            IsCharged = charged;
        }
        #endregion
    }
}
