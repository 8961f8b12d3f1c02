/*
 * Passes progress values and text to the serialized progress bar.
 */
using UnityEngine;

namespace Sh.Rooms
{
	public class ConstructionProgressBarGraphicsHolder : MonoBehaviour
	{
		[SerializeField] private UnityUI.ProgressBars.ValueProgressBar _progressBar;

		public void SetProgress(int maxValue, int currentValue)
		{
			_progressBar.SetProgress(maxValue, currentValue);
		}

		public void SetText(string text)
		{
			_progressBar.SetText(text);
		}
	}
}
