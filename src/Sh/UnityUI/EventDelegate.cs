namespace Sh.UnityUI
{
	using System;

	/// <summary>
	/// A callback that a tween runs when it finishes (see <see cref="UITweener.onFinished"/>).
	/// </summary>
	public class EventDelegate
	{
		private readonly Action _callback;

		public EventDelegate(Action callback)
		{
			_callback = callback;
		}

		public void Execute()
		{
			if (_callback != null)
			{
				_callback();
			}
		}
	}
}
