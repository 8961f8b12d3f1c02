/*
 * Smooths another meter value by moving halfway from the last result toward each new reading, so
 * readings of 30 then 60 show 30, then 45.
 */
namespace Sh.Fps
{
	public class FpsMeterLerpedValue : FpsMeterValue
	{
		private readonly FpsMeterValue _target;
		private float? _lastValue;

		public FpsMeterLerpedValue(FpsMeterValue target)
		{
			_target = target;
		}

		public override string GetName()
		{
			return _target.GetName();
		}

		public override float GetCurrent()
		{
			var newValue = _target.GetCurrent();
			// The first reading seeds the history, so the first result equals that reading.
			if (!_lastValue.HasValue)
			{
				_lastValue = newValue;
			}

			_lastValue = UnityEngine.Mathf.Lerp(_lastValue.Value, newValue, 0.5f);
			return _lastValue.Value;
		}
	}
}
