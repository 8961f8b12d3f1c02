/*
 * Represents an exact fraction of two ints, stored reduced with a positive denominator,
 * convertible to and from the settings proto message and approximated from a double. Each
 * constructor call normalizes, so equality and hashing can compare the raw fields. Arithmetic
 * builds new values so results are normalized again.
 */
using System;
using Sh.Settings;

namespace Sh
{
    public struct Rational
    {
        private readonly int _numerator;
        private readonly int _denominator;

        public Rational(Rational value) : this(value.Numerator(), value.Denominator())
        {
        }

        public Rational(int intValue) : this(intValue, 1)
        {
        }

        /// <summary>
        /// Divides both parts by the gcd given the sign of the denominator, e.g. (4, -6): Gcd
        /// returns -2, tmp becomes -2, giving -2/3.
        /// </summary>
        public Rational(int newNumerator, int newDenominator)
        {
            if(newDenominator == 0)
            {
                throw new ArithmeticException("Denominator must not be 0");
            }

            _numerator = newNumerator;
            _denominator = newDenominator;

            int gcd = Gcd(_numerator, _denominator);
            int tmp = Math.Sign(_denominator) * (gcd < 0 ? -gcd : gcd);
            if(tmp == 0)
            {
                _numerator = 0;
                _denominator = 1;
            }
            else
            {
                _numerator /= tmp;
                _denominator /= tmp;
            }
        }

        public static Rational FromProto(Sh.Settings.Rational rationalProto)
        {
            return new Rational(rationalProto.Numerator, rationalProto.Denominator);
        }

        public Sh.Settings.Rational ToProto()
        {
            return new Sh.Settings.Rational(Numerator(), Denominator());
        }

        /// <summary>
        /// Finds the simplest fraction within a relative tolerance of 1e-5 of the value. The
        /// integer part is split off, and a fraction within tolerance of 0 or 1 rounds to a whole
        /// number. Otherwise a mediant search narrows the bounds n1n/n2d and d1n/d2d, starting at
        /// 0/1 and 1/1, until a mediant falls inside the tolerance. Example 2.25: mediants 1/2 and
        /// 1/3 are too large, 1/4 fits, giving 9/4.
        /// </summary>
        public static Rational FromDouble(double value)
        {
            int sign = Math.Sign(value);
            if(sign == -1)
            {
                value = Math.Abs(value);
            }

            // add EPS to avoid double fraction loss
            double eps = sign != 0 ? value * 1e-5 : 1e-5;

            int intValue = (int)Math.Floor(value);
            value -= intValue;

            if(value < eps)
            {
                return new Rational(sign * intValue, 1);
            }

            if(1 - eps < value)
            {
                return new Rational(sign * (intValue + 1), 1);
            }

            // Fraction Approximation
            int n1n = 0, n2d = 1, d1n = 1, d2d = 1;
            for(;;)
            {
                int n3d = n1n + d1n;
                int d3d = n2d + d2d;

                // A mediant above the value becomes the new upper bound; one below it becomes the
                // new lower bound.
                if(d3d * (value + eps) < n3d)
                {
                    d1n = n3d;
                    d2d = d3d;
                }
                else if(n3d < (value - eps) * d3d)
                {
                    n1n = n3d;
                    n2d = d3d;
                }
                else
                {
                    return new Rational((intValue * d3d + n3d) * sign, d3d);
                }
            }
        }

        public int Numerator()
        {
            return _numerator;
        }

        public int Denominator()
        {
            return _denominator;
        }

        private static int Lcm(int a, int b)
        {
            return a * b / Gcd(a, b);
        }

        /// <summary>
        /// Euclid's algorithm; for negative inputs the result can be negative, which the
        /// constructor handles by taking its absolute value.
        /// </summary>
        private static int Gcd(int a, int b)
        {
            while(b != 0)
            {
                int tmp = b;
                b = a % b;
                a = tmp;
            }

            return a;
        }

        public static bool operator ==(Rational r1, Rational r2)
        {
            return r1._numerator == r2._numerator && r1._denominator == r2._denominator;
        }

        public static bool operator !=(Rational r1, Rational r2)
        {
            return r1._numerator != r2._numerator || r1._denominator != r2._denominator;
        }

        public override bool Equals(object obj)
        {
            if(obj == null || obj.GetType() != GetType())
            {
                return false;
            }

            return this == (Rational) obj;
        }

        public override int GetHashCode()
        {
            return _numerator | (_denominator << 16);
        }

        public static explicit operator double(Rational r)
        {
            return r._numerator / (double) r._denominator;
        }

        /// <summary>
        /// Equal denominators are added directly; otherwise both numerators are scaled to the lcm,
        /// e.g. 1/4 + 1/6 uses 12: 3/12 + 2/12 = 5/12. The constructor reduces the result.
        /// </summary>
        public static Rational operator +(Rational r1, Rational r2)
        {
            long n, d;
            if(r1._denominator == r2._denominator)
            {
                d = r1._denominator;
                n = r1._numerator + r2._numerator;
            }
            else
            {
                d = Lcm(r1._denominator, r2._denominator);
                n = r1._numerator * (d / r1._denominator) + r2._numerator * (d / r2._denominator);
            }

            return new Rational((int) n, (int) d);
        }

        public static Rational operator -(Rational r1, Rational r2)
        {
            long n, d;
            if(r1._denominator == r2._denominator)
            {
                d = r1._denominator;
                n = r1._numerator - r2._numerator;
            }
            else
            {
                d = Lcm(r1._denominator, r2._denominator);
                n = r1._numerator * (d / r1._denominator) - r2._numerator * (d / r2._denominator);
            }

            return new Rational((int) n, (int) d);
        }

        /// <summary>
        /// Multiplies straight across without reducing first; the constructor reduces, e.g. 2/3 *
        /// 3/4 = 6/12 = 1/2.
        /// </summary>
        public static Rational operator *(Rational r1, Rational r2)
        {
            return new Rational(r1._numerator * r2._numerator, r1._denominator * r2._denominator);
        }

        public static Rational operator *(Rational r1, int val)
        {
            return new Rational(r1._numerator * val, r1._denominator);
        }

        public override string ToString()
        {
            return string.Format("({0}/{1})", _numerator, _denominator);
        }
    }
}
