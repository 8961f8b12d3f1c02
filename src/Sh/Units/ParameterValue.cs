using System;
using Sh.Settings;
using BattleEmulation;

namespace Sh.Units
{
	/// <summary>
	/// Holds a stat as an integer scaled by a power of ten, so fractional stats add and compare
	/// exactly; for example 1.25 at scale 2 is stored as value 125 with scaler 100.
	/// </summary>
	public sealed class ParameterValue
	{
		/// <summary>
		/// Largest gap allowed between a scaled float and its rounded integer before an error is
		/// logged; smaller gaps count as float noise.
		/// </summary>
		private const double AllowableDoubleToIntConvertionDelta = 0.01;
		/// <summary>
		/// Scale 0 gives scaler 1, so Zero is plain integer zero.
		/// </summary>
		public static readonly ParameterValue Zero = new ParameterValue (0, ScaleToScaler (0));

		private int value;
		private int scaler;

		private ParameterValue (int scaledValue, int scaler)
		{
			this.scaler = scaler;
			this.value = scaledValue;
		}

		public static ParameterValue Create (IDataHelperStat statData, UnitStat stat, int value)
		{
			var description = statData.GetUnitStatDescription (stat);
			int scaler = ScaleToScaler (description.Scale);
			// The value is in whole units, so it is multiplied up; 3 at scale 2 is stored as 300.
			return new ParameterValue (value * scaler, scaler);
		}

		public int GetScaler ()
		{
			return scaler;
		}


		public static ParameterValue CreateFromFloat (IDataHelperStat statData, UnitStat stat, float value)
		{
			var description = statData.GetUnitStatDescription (stat);
			int scaler = ScaleToScaler (description.Scale);
			// The multiply is done in double, because float alone would round values such as 0.1 *
			// 100 badly.
			double scaledFloatValue = (double)value * scaler;
			var scaledAndRoundedValue = MathUtils.RoundToInt (scaledFloatValue);
			// A value with more decimals than the stat's scale is still rounded and kept; it is
			// logged only when it misses a whole number by more than the allowed delta.
			if (!MathUtils.IsWholeNumber(scaledFloatValue))
			{
				var delta = Math.Abs (scaledFloatValue - scaledAndRoundedValue);
				if (delta > AllowableDoubleToIntConvertionDelta) {
					PortableLog.Error ("Create parameter: not whole number '" + description.Name + "' : " + value + " * " + scaler + " = " + scaler * value); 
				}
			}
			return new ParameterValue (scaledAndRoundedValue, scaler);
		}

		public static ParameterValue CreateWithRawData(int scaledValue, int scale)
		{
			// Takes an already scaled integer plus the scale exponent, not the scaler itself.
			return new ParameterValue (scaledValue, ScaleToScaler (scale));
		}


		//N: compare to raw integer values scaled with different scales is equal to compare fully scaled values:
		//	if a.scaledValue * a.scaler > b.value * b.scaler <=> a.value / a.scaler > b.value / b.scaler
		//so we only need to multiple to different scale cross: a -> b.scaler, b -> a.scaler 
		public static bool operator > (ParameterValue a, ParameterValue b)
		{
			if (a.scaler == b.scaler) {
				return a.value > b.value;
			} else {
				WarnOnComparingDifferentScales (a, b);
				// The cross products are taken in long so that two large scaled ints do not
				// overflow when multiplied.
				return (long)a.value * (long)b.scaler > (long)b.value * (long)a.scaler;
			}
		}

		public static bool operator < (ParameterValue a, ParameterValue b)
		{
			if (a.scaler == b.scaler) {
				return a.value < b.value;
			} else {
				WarnOnComparingDifferentScales (a, b);
				return (long)a.value * (long)b.scaler < (long)b.value * (long)a.scaler;
			}
		}

		public static bool operator == (ParameterValue a, ParameterValue b)
		{
			if (a.scaler == b.scaler) {
				return a.value == b.value;
			} else {
				WarnOnComparingDifferentScales (a, b);
				return (long)a.value * (long)b.scaler == (long)b.value * (long)a.scaler;
			}
		}

		static void WarnOnComparingDifferentScales(ParameterValue a, ParameterValue b)
		{
		}

		public static bool operator != (ParameterValue a, ParameterValue b)
		{
			// Uses only the operator pair above, so two values with different scalers that stand
			// for the same amount compare as not different.
			return !(a == b);
		}

		public static bool operator >= (ParameterValue a, ParameterValue b)
		{
			// This is composed from > and ==, so a pair with different scalers goes through the
			// cross-multiplied path twice.
			return a > b || a == b;
		}

		public static bool operator <= (ParameterValue a, ParameterValue b)
		{
			return a < b || a == b;
		}

		internal static ParameterValue Min (ParameterValue a, ParameterValue b)
		{
			// When the two values are equal, b is returned, which can carry a different scaler
			// than a.
			return a < b ? a : b;
		}

		internal static ParameterValue Max (ParameterValue a, ParameterValue b)
		{
			return a > b ? a : b;
		}

		public static ParameterValue operator + (ParameterValue a, ParameterValue b)
		{
			// Adding raw values is only meaningful when both sides share the same scaler.
			if (a.scaler == b.scaler) {
				return new ParameterValue (a.value + b.value, a.scaler);
			} else {
				PortableLog.Error ("operating with different parameters scale");
				//FLAW: we losse precision in this method; it is better to convert both values to readable (to float) values and then from this float to integer (if possible)
				//	how do we know when use float and when not: by factor scale (maybe!) or have method arguments for float or int simple conversion methods
				return new ParameterValue (a.value + MathUtils.RoundToInt((double)((long)b.value * a.scaler) / b.scaler), a.scaler);
			}
		}

		public static ParameterValue operator - (ParameterValue a) 
		{
			return new ParameterValue (-a.value, a.scaler);
		}

		public static ParameterValue operator - (ParameterValue a, ParameterValue b)
		{
			return a + (-b);
		}

		public override bool Equals (object obj)
		{
			// Equality here is by reference, so two equal amounts can still fail Equals while ==
			// returns true.
			return base.Equals (obj);
		}

		public override int GetHashCode ()
		{
			return value.GetHashCode () ^ scaler.GetHashCode ();
		}


		public float AsFloat()
		{
			return (float)value / scaler;
		}

		public int RoundedInt()
		{
			return MathUtils.RoundToInt (AsDouble());
		}
		
		public double AsDouble()
		{
			return (double)value / scaler;
		}

		public int ExactInt()
		{
			if (!IsExactInt()) {
				PortableLog.Error("parameter cannot be represented as int: " + value + " / " + scaler + " = " + value / scaler);
				return RoundedInt();
			}
			// Integer division is exact here because IsExactInt has already passed.
			return value / scaler;
		}


		//NOTE: maybe check "IsWholeNumber" is not necessary, because we round scaled value at the constructor
		//	but it may be usefull for checking of deserialized data
		private bool IsExactInt()
		{
			return MathUtils.IsWholeNumber(AsDouble());
		}


		public ParameterValue GetModifierAbsoluteDelta (int modifierValue)
		{
			// The modifier is taken as already scaled by this value's own scaler.
			return new ParameterValue (modifierValue, scaler);
		}

		public ParameterValue GetModifierRelativeDelta (int modifierValue, int modifierScaler)
		{
			// The product is taken in long before dividing; 200 scaled with modifier 150 over 1000
			// gives a delta of 30, which is 15%.
			double delta = (double)((long)value * modifierValue) / modifierScaler;
			return new ParameterValue (MathUtils.RoundToInt(delta), scaler);
		}

		public static int ScaleToScaler (int scale)
		{
			// A scale is a decimal exponent: 0 gives 1, 2 gives 100. A negative scale casts to 0
			// and would make later divisions fail.
			return (int)Math.Pow (10, scale);
		}
	}
}
