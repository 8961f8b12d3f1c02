/*
 * Fills a timer image as time passes after Init, with fullTime in the same milliseconds as
 * GameTime.MillisecondsFromStart.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Screens.Components
{
	public class SwitchToEditorUI : MonoBehaviour
	{
		[SerializeField] private Image _timerImage;
		private float _startTime;
		private float _fullTime;

		public void Init(float fullTime)
		{
			_startTime = GameTime.MillisecondsFromStart;
			_fullTime = fullTime;
		}

		public void Update()
		{
			var timeLeft = GameTime.MillisecondsFromStart - _startTime;
			// Elapsed over total: fullTime 2000 with 500 ms elapsed gives 0.25.
			_timerImage.fillAmount = (timeLeft) / _fullTime; 
		}
	}
}
