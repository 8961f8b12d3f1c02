/*
 * Keeps a progress bar over a spell factory room in step with its production queue. Init
 * subscribes to the room's QueueChanged event, and each queue change rebuilds or removes the bar
 * and refreshes it. Update refreshes the shown time at most every half second of unscaled time.
 * OnDestroy unsubscribes and destroys the bar.
 */
using Sh.UnityUI.LocationObjectsElements;
using UnityEngine;

namespace Sh.Rooms.SpellFactory
{
	public class SpellFactoryProgressBarManager : MonoBehaviour
	{
		private const float UpdatePeriod = 0.5f;

		private SpellFactoryRoom _room;

		private Sh.UnityUI.LocationObjectsElements.SpellFactoryProgressBar _progressBar;

		private float _lastUpdateTime;

		public void Init(SpellFactoryRoom room)
		{
			// Unsubscribing from any earlier room first stops a reused manager from getting two
			// rooms' queue events.
			ClearRoom();

			_room = room;
			_room.QueueChanged += OnQueueChanged;

			RecreateProgresBar();
			Update();
		}

		private void ClearRoom()
		{
			if (_room != null)
			{
				_room.QueueChanged -= OnQueueChanged;
				_room = null;
			}
		}

		protected void OnDestroy()
		{
			ClearRoom();

			if (_progressBar != null)
			{
				_progressBar.Destroy();
				_progressBar = null;
			}
		}

		private void OnQueueChanged(bool added, int index)
		{
			RecreateProgresBar();
			Update();
		}

		protected void Update()
		{
			// run it every UpdatePeriod seconds
			if (_progressBar != null && _room != null)
			{
				float time = Time.unscaledTime;

				// Because RecreateProgresBar resets _lastUpdateTime to 0, the refresh right after
				// it passes this check once half a second of unscaled time has passed.
				if (time - _lastUpdateTime < UpdatePeriod)
				{
					return;
				}

				_lastUpdateTime = time;

				// set progress for the bar
				int fullTime = _room.GetFirstSpellRealFullProductionTime();
				// For example, a full time of 60 with 45 left gives 15 produced.
				int producingTime = fullTime - _room.GetRealLeftProductionTime();
				_progressBar.SetTime(fullTime, producingTime);
			}
		}

		private void RecreateProgresBar()
		{
			if (!_room.HasProduction())
			{
				if (_progressBar != null)
				{
					_progressBar.Destroy();
					_progressBar = null;
				}

				return;
			}

			if (_progressBar == null)
			{
				_progressBar = Sh.UnityUI.LocationObjectsElements.SpellFactoryProgressBar.CreateForRoom(_room.Base);
			}

			_progressBar.Init(DataHelper.Spells.GetSpell(_room.GetQueue()[0]).Icon, Localization.Get("LID.SpellFactoryRoom.LocationUI.Producing"));
			_lastUpdateTime = 0;
		}
	}
}
