using System;

namespace BattleEmulation
{
    /// <summary>
    /// Double-precision 2D vector for the deterministic battle emulation, shaped like the engine's
    /// Vector2 (x, y, magnitude, normalized, Angle, Lerp) so the emulation reads the same.
    /// </summary>
    public struct Vector2d : IEquatable<Vector2d>
    {
        public double x;
        public double y;

        public Vector2d(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2d zero { get { return new Vector2d(0, 0); } }
        public static Vector2d right { get { return new Vector2d(1, 0); } }

        public double sqrMagnitude { get { return x * x + y * y; } }
        public double magnitude { get { return Math.Sqrt(x * x + y * y); } }

        /// <summary>
        /// Vectors shorter than 1e-5 normalize to zero, as the engine's Vector2 does.
        /// </summary>
        public Vector2d normalized
        {
            get
            {
                var m = magnitude;
                return m > 1E-05 ? this / m : zero;
            }
        }

        public static double Dot(Vector2d a, Vector2d b)
        {
            return a.x * b.x + a.y * b.y;
        }

        /// <summary>
        /// Unsigned angle in degrees between two vectors, 0..180.
        /// </summary>
        public static double Angle(Vector2d from, Vector2d to)
        {
            var denominator = Math.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
            if (denominator < 1E-15)
                return 0;
            var cos = Math.Max(-1, Math.Min(1, Dot(from, to) / denominator));
            return Math.Acos(cos) * 180.0 / Math.PI;
        }

        /// <summary>
        /// Linear interpolation with t clamped to 0..1.
        /// </summary>
        public static Vector2d Lerp(Vector2d a, Vector2d b, double t)
        {
            t = Math.Max(0, Math.Min(1, t));
            return new Vector2d(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
        }

        public static Vector2d operator +(Vector2d a, Vector2d b) { return new Vector2d(a.x + b.x, a.y + b.y); }
        public static Vector2d operator -(Vector2d a, Vector2d b) { return new Vector2d(a.x - b.x, a.y - b.y); }
        public static Vector2d operator -(Vector2d a) { return new Vector2d(-a.x, -a.y); }
        public static Vector2d operator /(Vector2d a, double d) { return new Vector2d(a.x / d, a.y / d); }
        public static bool operator ==(Vector2d a, Vector2d b) { return a.x == b.x && a.y == b.y; }
        public static bool operator !=(Vector2d a, Vector2d b) { return !(a == b); }

        public static implicit operator Vector3d(Vector2d v) { return new Vector3d(v.x, v.y, 0); }
        public static implicit operator Vector2d(Vector3d v) { return new Vector2d(v.x, v.y); }

        public bool Equals(Vector2d other) { return this == other; }
        public override bool Equals(object obj) { return obj is Vector2d && this == (Vector2d) obj; }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
        public override string ToString() { return string.Format("({0}, {1})", x, y); }
    }
}
