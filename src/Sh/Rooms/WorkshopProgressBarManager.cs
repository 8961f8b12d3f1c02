/*
 * Shows a timed progress bar over a workshop room while a craft is running and removes it once no
 * craft is running. Init subscribes to the room's craft-state event, and each event or check goes
 * through RefreshProgressBarState, which creates or destroys the bar and starts one polling
 * coroutine. The coroutine pushes elapsed time to the bar every 0.15 seconds. When the craft stops
 * running it refreshes, which destroys the bar and ends the loop.
 */
using UnityEngine;
using Sh.Units;
using Sh.UnityUI.LocationObjectsElements;
using Sh.Utils.Log;

namespace Sh.Rooms
{

	public class WorkshopProgressBarManager : MonoBehaviour
	{
		WorkshopRoomStateHolder _room;
		SpellFactoryProgressBar _progressBar;
		System.Collections.IEnumerator _updateRoutined = null;

		public void Init(WorkshopRoomStateHolder room)
		{
			// Clear first so a repeated Init drops the previous room's subscription and stops its
			// coroutine before switching rooms.
			Clear();

			_room = room;
			_room.OnCraftStateChanged += OnCraftStateChanged;
			
			RefreshProgressBarState();
		}

		void Clear()
		{
			if (_room != null)
			{
				_room.OnCraftStateChanged -= OnCraftStateChanged;
				_room = null;
			}

			// The bar itself is kept here and is destroyed only in OnDestroy or by a refresh.
			if (_updateRoutined != null)
			{
				StopCoroutine(_updateRoutined);
				_updateRoutined = null;
			}
		}

		protected void OnDestroy()
		{
			Clear();
			
			if (_progressBar != null)
			{
				_progressBar.Destroy();
				_progressBar = null;
			}
		}

		void OnCraftStateChanged()
		{
			RefreshProgressBarState();
		}

		System.Collections.IEnumerator UpdateRoutined()
		{
			while (_progressBar != null && _room != null)
			{
				int fullTime = _room.GetRealCraftFullDuration();
				int leftTime = _room.GetRealCraftSecondsLeft();
				
				
				// The second argument is elapsed time: full 100 and 30 left gives 70.
				_progressBar.SetTime(fullTime, fullTime - leftTime);
				
				if (_room.IsCraftPerformed())
					yield return new WaitForSeconds(0.15f);
				else
					RefreshProgressBarState();
			}
			_updateRoutined = null;
		}

		void RefreshProgressBarState()
		{
			if (!_room.IsCraftPerformed())
			{
				if (_progressBar != null)
				{
					_progressBar.Destroy();
					_progressBar = null;
				}
			}
			else
			{
				if (_progressBar == null)
				{
					_progressBar = SpellFactoryProgressBar.CreateForRoom(_room.BaseRoom);
				}
				// Re-initialised on every refresh, even when the bar already existed.
				_progressBar.Init(_room.ActiveCraftRules.CompleteCraftIcon, Localization.Get("LID.Craft.Active.Title"));

				if (_updateRoutined == null)
				{
					_updateRoutined = UpdateRoutined();
					StartCoroutine(_updateRoutined);
				}
			}

		}


	}

}
