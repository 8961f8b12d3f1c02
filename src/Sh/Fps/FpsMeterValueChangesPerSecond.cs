/*
 * Turns another meter value into a rate per second by comparing each reading with a stored
 * snapshot. The snapshot is replaced only after more than 1000 ms have passed, so each rate covers
 * a window of up to about a second.
 */
using UnityEngine;

namespace Sh.Fps
{
    public class FpsMeterValueChangesPerSecond : FpsMeterValue
	{
		private readonly FpsMeterValue _target;
		private readonly string _name;

		private long _lastSnapshotTime;
		private float? _lastSnapshotValue;
		private readonly bool _onlyPositiveChanges;

		public FpsMeterValueChangesPerSecond(FpsMeterValue target, bool onlyPositiveChanges)
		{
			_onlyPositiveChanges = onlyPositiveChanges;
			_target = target;
			_name = target.GetName() + "(/dt)";
			_lastSnapshotTime = 0;
		}

		public override string GetName()
		{
			return _name;
		}

		public override float GetCurrent()
		{
			var currentTime = GameTime.MillisecondsFromStart;
			var currentValue = _target.GetCurrent();

			if (!_lastSnapshotValue.HasValue)
			{
				_lastSnapshotTime = currentTime;
				_lastSnapshotValue = currentValue;
				// The first call only records the snapshot, so there is no rate yet and it reports
				// zero.
				return 0;
			}

			var timeDifference = currentTime - _lastSnapshotTime;
			var valueDifference = currentValue - _lastSnapshotValue.Value;

			if (_onlyPositiveChanges)
			{
				valueDifference = Mathf.Max(0, valueDifference);
			}

			if (currentTime > _lastSnapshotTime + 1000)
			{
				_lastSnapshotTime = currentTime;
				_lastSnapshotValue = currentValue;
			}

			// Example: a rise of 30 over 500 ms gives 1000 * 30 / 500 = 60. Dividing by at least 1
			// keeps the divisor above zero when no time has passed.
			return 1000f * (float) valueDifference/Mathf.Max(1.0f, timeDifference);
		}
	}
}
