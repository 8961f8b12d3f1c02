using System;

namespace Sh
{
    /// <summary>
    /// Rounding for the game's values. A float goes to double through decimal, so that 1.1f counts
    /// as 1.1 and not as 1.10000002 (which would ceil to the next integer).
    /// </summary>
    public static class MathUtils
    {
        public static double SafeCastFloatToDouble(float value)
        {
            return (double)(decimal)value;
        }

        public static int RoundToInt(double value)
        {
            return (int)Math.Round(value, MidpointRounding.AwayFromZero);
        }

        public static int RoundToInt(float value)
        {
            return RoundToInt(SafeCastFloatToDouble(value));
        }

        public static int CeilToInt(double value)
        {
            return (int)Math.Ceiling(value);
        }

        public static int CeilToInt(float value)
        {
            return CeilToInt(SafeCastFloatToDouble(value));
        }

        public static bool IsWholeNumber(double value)
        {
            return Math.Floor(value) == value;
        }
    }
}
