/*
 * Keeps a progress bar over a gemstones room while a diffuse is being performed. Init subscribes
 * to the room's diffuse state changes. RefreshProgressBarState creates or destroys the bar and
 * starts a coroutine that updates the bar's time every 0.15 seconds.
 */
using System.Collections;
using UnityEngine;

namespace Sh.Rooms.Gemstomes
{
	public class GemstonesRoomProgressBarManager : MonoBehaviour
	{
		private GemstonesRoom _room;
		private UnityUI.LocationObjectsElements.SpellFactoryProgressBar _progressBar;
		private IEnumerator _updateRoutined;
		
		public void Init(GemstonesRoom room)
		{
			// Detaches any previously bound room and stops its coroutine, so calling Init again
			// does not leave two subscriptions.
			Clear();
			_room = room;
			_room.OnDiffuseStateChanged += OnCraftStateChanged;
			RefreshProgressBarState();
		}

		private void Clear()
		{
			if (_room != null)
			{
				_room.OnDiffuseStateChanged -= OnCraftStateChanged;
				_room = null;
			}

			// Clear does not destroy the bar; OnDestroy does that after calling it.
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

		private void OnCraftStateChanged()
		{
			RefreshProgressBarState();
		}

		private IEnumerator UpdateRoutined()
		{
			while (_progressBar != null && _room != null)
			{
				var fullTime = _room.GetRealDiffuseFullDuration();
				var leftTime = _room.GetRealDiffuseSecondsLeft();
				_progressBar.SetTime(fullTime, fullTime - leftTime);

				// When the diffuse is no longer performed, the refresh destroys the bar, which
				// ends the loop on its next condition check.
				if (_room.IsDiffusePerformed())
					yield return new WaitForSeconds(0.15f);
				else
					RefreshProgressBarState();
			}

			_updateRoutined = null;
		}

		private void RefreshProgressBarState()
		{
			if (!_room.IsDiffusePerformed())
			{
				if (_progressBar != null)
				{
					_progressBar.Destroy();
					_progressBar = null;
				}

				return;
			}

			if (_progressBar == null)
				_progressBar = UnityUI.LocationObjectsElements.SpellFactoryProgressBar.CreateForRoom(_room.BaseRoom);

			var sprite = Main.Instance.SpriteStorages.RoomProgressIcons.GetSprite("dust");
			// Runs on every refresh, even for an existing bar, so its icon and title are
			// re-applied.
			_progressBar.Init(sprite, Localization.Get("LID.CraftPieceDiffuse.Active.Title"));

			// Only one update coroutine runs at a time.
			if (_updateRoutined == null)
			{
				_updateRoutined = UpdateRoutined();
				StartCoroutine(_updateRoutined);
			}
		}
	}
}
