/*
 * Shows a countdown progress bar over an object at half its width. Init stores an end time on the
 * server clock and creates the bar, Update recomputes seconds left each frame and redraws only on
 * change, and Refresh restarts the timer. The bar is destroyed on OnDisable or Destroy.
 */
using System;
using Sh.Rooms;
using UnityEngine;

namespace Sh.UnityUI.LocationObjectsElements
{
	public class ObjectTimeProgress : MonoBehaviour
	{
		private Int32 _maxTime;
		private Int32 _currentLeftTime;
		private Int32 _endTime;
		private AnchoredUiObjectWithComponent<ConstructionProgressBarGraphicsHolder> _progressBar;
		private String _finishText;

		public void Init(Int32 maxTime, Int32 currentLeftTime, Single objectWidth)
		{
			_endTime = GameTime.ServerTime + currentLeftTime;
			_maxTime = maxTime;
			_currentLeftTime = currentLeftTime;
			_progressBar = Main.Instance.GuiFactory.CreateAnchoredUiObject<ConstructionProgressBarGraphicsHolder>();
			_progressBar.GetAnchoredUiObject().Init(transform, new Vector3(objectWidth / 2f, 0.3f, -0.2f));
			// Progress is elapsed over total; e.g. maxTime 60 with 45 left gives 15 of 60.
			_progressBar.GetComponent().SetProgress(_maxTime, _maxTime - _currentLeftTime);
			_progressBar.GetComponent().SetText(DateUtils.FormatSeconds(_currentLeftTime, 2));
		}

		public void Refresh(Int32 maxTime, Int32 currentLeftTime)
		{
			_endTime = GameTime.ServerTime + currentLeftTime;
			_maxTime = maxTime;
			_currentLeftTime = currentLeftTime;
			UpdateHealthBar();
		}

		private void Update()
		{
			var currentLeftTime = _endTime - GameTime.ServerTime;
			if (_currentLeftTime == currentLeftTime)
			{
				return;
			}

			_currentLeftTime = currentLeftTime;
			UpdateHealthBar();
		}

		private void UpdateHealthBar()
		{
			if (_progressBar == null)
			{
				return;
			}

			// Clamped so an overrun end time shows a full bar and 0 instead of negative seconds.
			_currentLeftTime = Mathf.Max(_currentLeftTime, 0);

			var graphicsHolder = _progressBar.GetComponent();
			if (graphicsHolder == null)
			{
				return;
			}

			graphicsHolder.SetProgress(_maxTime, _maxTime - _currentLeftTime);

			// At zero the finish text, if set, replaces the formatted time.
			var text = (_currentLeftTime == 0 && _finishText != null) ? _finishText : DateUtils.FormatSeconds(_currentLeftTime, 2);
			graphicsHolder.SetText(text);

		}

		public void Destroy()
		{
			if (_progressBar != null)
			{
				_progressBar.Destroy();
				_progressBar = null;
			}
		}

		private void OnDisable()
		{
			// Disabling the object removes the bar, and nothing here recreates it.
			Destroy();
		}

		public void SetFinishText(String text)
		{
			_finishText = text;
			if (_currentLeftTime <= 0)
			{
				_progressBar.GetComponent().SetText(text);
			}
		}
	}
}
