using System;

namespace BattleEmulation
{
    /// <summary>
    /// Angle helpers for the emulation.
    /// </summary>
    public static class EMath
    {
        public static double DegToRad(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }
    }
}
