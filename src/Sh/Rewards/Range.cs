/*
 * A pair of int bounds for reward amounts. The + and - operators combine bounds pairwise, and
 * Modify applies one function to both bounds. [0, 0], which is also the default value of the
 * struct, counts as empty.
 */
namespace Sh.Rewards
{
    using System;
    using Settings;
    using UnityEngine;

    // ReSharper disable once CheckNamespace

    public struct Range
    {
        public readonly int From;
        public readonly int To;

        public Range(int from, int to)
        {
            this.From = from;
            this.To = to;
        }

        public Range(IntRange intRange) : this(intRange.Min, intRange.Max)
        {
        }

        public Range(int duration) : this(duration, duration)
        {
        }

        public static Range operator +(Range c1, Range c2) {
            return new Range(c1.From + c2.From, c1.To + c2.To);
        }

        public static Range operator -(Range c1, Range c2)
        {
            return new Range(c1.From - c2.From, c1.To - c2.To);
        }

        /// <summary>
        /// Empty only when both bounds are zero; [0, 5] is not empty.
        /// </summary>
        public bool Empty()
        {
            return From == 0 && To == 0;
        }

        public override string ToString()
        {
            return Empty() ? "[Empty]" : "[" + From + ", " + To + "]";
        }

        public Range Modify(Func<int, int> modifier)
        {
            return new Range(modifier(From), modifier(To));
        }

        public bool IsSingleValue()
        {
            return From == To;
        }

        /// <summary>
        /// A single value prints once; otherwise the range prints as From-To, so [3, 7] shows as
        /// 3-7 in FormatInt's formatting.
        /// </summary>
        public string ToDisplayString()
        {
            return IsSingleValue() ? StringUtils.FormatInt(From) : StringUtils.FormatInt(From) + "-" + StringUtils.FormatInt(To);
        }
    }
}
