/*
 * Builds one text line per meter value for display. Each formatter reads its source's name and
 * current reading when asked and returns a new StringBuilder. Update lets a formatter advance its
 * source before formatting, and only the advanced formatter forwards it, to a value that keeps
 * statistics. The shared FormatFloat keeps the text short by dropping decimals as the magnitude
 * grows.
 */
using UnityEngine;
using System.Text;

namespace Sh.Fps
{
	public abstract class FpsMeterValueFormatter
	{
		public abstract StringBuilder GetFormattedLine();
		public abstract void Update();

		/// <summary>
		/// Precision depends on magnitude: 123.4 gives "123", 12.34 gives "12.3" and 1.234 gives
		/// "1.23", and exact zero gives "0". The magnitude is taken with Abs, so -150 gives "-150".
		/// Because the patterns use '#' placeholders, 0.5 prints as ".50" with no leading zero.
		/// </summary>
		protected static string FormatFloat(float value)
		{
			if (Mathf.Abs(value) >= 100f)
			{
				return value.ToString("###");
			}
			if (Mathf.Abs(value) >= 10f)
			{
				return value.ToString("##.0");
			}
			if (Mathf.Abs(value) > 0)
			{
				return value.ToString("#.00");
			}
			return "0";
		}
	}

	public class FpsMeterValueFormatterSimpleFloat : FpsMeterValueFormatter
	{
		private readonly FpsMeterValue _value;

		public FpsMeterValueFormatterSimpleFloat(FpsMeterValue value)
		{
			_value = value;
		}

		public override StringBuilder GetFormattedLine()
		{
			var builder = new StringBuilder();
			builder.Append(_value.GetName()).Append(": ").Append(FormatFloat(_value.GetCurrent()));
			return builder;
		}

		public override void Update()
		{
			// Nothing to do because it is a simple value
		}
	}

	public class FpsMeterValueFormatterSimpleInt : FpsMeterValueFormatter
	{
		private readonly FpsMeterValue _value;

		public FpsMeterValueFormatterSimpleInt(FpsMeterValue value)
		{
			_value = value;
		}

		public override StringBuilder GetFormattedLine()
		{
			var builder = new StringBuilder();
			// Rounds to a whole number instead of using FormatFloat.
			builder.Append(_value.GetName()).Append(": ").Append(UnityEngine.Mathf.RoundToInt(_value.GetCurrent()));
			return builder;
		}

		public override void Update()
		{
			// Nothing to do because it is a simple value
		}
	}

	public class FpsMeterValueFormatterSimpleCompare : FpsMeterValueFormatter
	{
		private readonly FpsMeterValue _min;
		private readonly FpsMeterValue _max;

		public FpsMeterValueFormatterSimpleCompare(FpsMeterValue min, FpsMeterValue max)
		{
			_min = min;
			_max = max;
		}

		/// <summary>
		/// Prints only the name of the min value, followed by both readings, as in "name: 12.3 /
		/// 45".
		/// </summary>
		public override StringBuilder GetFormattedLine()
		{
			var builder = new StringBuilder();
			builder.Append(_min.GetName()).Append(": ")
				.Append(FormatFloat(_min.GetCurrent())).Append(" / ")
				.Append(FormatFloat(_max.GetCurrent()));
			return builder;
		}

		public override void Update()
		{
			// Nothing to do because it is a simple value
		}
	}

	public class FpsMeterValueFormatterAdvanced : FpsMeterValueFormatter
	{
		private readonly FpsMeterValueWithStatistics _value;

		public FpsMeterValueFormatterAdvanced(FpsMeterValueWithStatistics value)
		{
			_value = value;
		}

		/// <summary>
		/// Appends the average and the min-to-max range from the advanced stats, as in "name: 59.8
		/// (avg. 58.2) (41.0 - 60.0)".
		/// </summary>
		public override StringBuilder GetFormattedLine()
		{
			var builder = new StringBuilder();
			builder.Append(_value.GetName()).Append(": ").Append(FormatFloat(_value.GetCurrent()));
			var advancedStats = _value.GetAdvancedStats();
			builder.Append(" ");
			builder.Append("(avg. ").Append(FormatFloat(advancedStats.GetAverage())).Append(")");
			builder.Append(" ");
			builder.Append("(").Append(FormatFloat(advancedStats.GetMin())).Append(" - ")
				.Append(FormatFloat(advancedStats.GetMax())).Append(")");
			return builder;
		}

		/// <summary>
		/// Forwards to the value's own Update; this is the only formatter whose Update does
		/// anything.
		/// </summary>
		public override void Update()
		{
			_value.Update();
		}
	}
}
