/*
 * Shows one activity's name and a progress bar recomputed every frame from its remaining time;
 * Init must run before the first Update.
 */
using Sh.Activities;
using Sh.UnityUI.ProgressBars;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
	public class GradingRoomItem : MonoBehaviour
	{
		[SerializeField] private Text _roomName;
		[SerializeField] private ValueProgressBar _progressBar;

		private ActivityEntity _entity;

		public void Init(ActivityEntity entity)
		{
			_entity = entity;

			_roomName.text = Localization.Get(entity.GetName()); 
			UpdateProgress();
		}

		protected void Update()
		{
			UpdateProgress();
		}

		private void UpdateProgress()
		{
			// At zero or less remaining, the bar is full and shows the ready text. Otherwise the
			// fill is total minus remaining: total 600 with 150 left gives 450 of 600, and 150
			// seconds formatted as text.
			var timeLeft = _entity.GetLeftTime();
			if (timeLeft <= 0)
			{
				_progressBar.SetProgress(1, 1);
				_progressBar.SetText(Localization.Get("LID.Window.Training.Ready"));
			}
			else
			{
				_progressBar.SetProgress(_entity.GetAllTime(), _entity.GetAllTime() - _entity.GetLeftTime());
				_progressBar.SetText(DateUtils.FormatSeconds(_entity.GetLeftTime(), 2));
			}
		}
	}
}
