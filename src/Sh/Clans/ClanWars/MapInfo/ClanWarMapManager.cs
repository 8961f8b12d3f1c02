/*
 * Drives client-side editing of one clan war map held in a ClanWarMapInfo. It polls the server for
 * changes on each time step, keeps the edit lock alive while editing, and sends place, move,
 * replace, remove, lock, complete and cancel requests. Every user request goes through
 * PerformWithLock, which allows one outstanding request at a time; the lock is released only by
 * the response callback handed to the server command. _lastRequestTime is shared by all requests,
 * so polling waits MapRefreshTime after any of them. Destroy drops the event subscriptions made in
 * the constructor.
 */
using System;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.UnityUI.GuiSystem;
using UnityEngine;

namespace Sh.Clans.ClanWars.MapInfo
{
	public class ClanWarMapManager
	{
		public ClanWarMapManager(ClanWarMapInfo info)
		{
			_isLockedByUserRequest = false;
			Info = info;
			Info.OnUpdate += OnMapUpdated;
			Main.Instance.TimeUpdater.TimeStepPerformed += OnTimerTick;
			Main.Instance.Session.ClanManager.ClanWars.Events.ShortClanWarStateChanged += OnShortStateChanged;
		}

		private void OnShortStateChanged()
		{
			ShortClanWarInfo shortInfo = Main.Instance.Session.ClanManager.ClanWars.ShortInfo;
			if (!shortInfo.ClanWarCanBeManaged())
			{
				Info.MarkPointSquadsDirty();
			}
		}

		public ClanWarMapInfo Info { get; private set; }

		public event Action OnLockChanged;

		public event Action OnPlaceUnits;

		public event Action OnRemoveUnits;

		/// <summary>
		/// Example with MapRefreshTime 5 and the last request at 100: at server time 106 an editing
		/// client prolongs the lock when no request is pending. That resets _lastRequestTime to
		/// 106, so the change poll below is skipped in the same tick. After the war has logically
		/// finished, the change poll stops, but the lock prolong check still runs first.
		/// </summary>
		private void OnTimerTick()
		{
			if (!Info.IsLoaded())
				return;
			if (Info.EditingNow && _lastRequestTime + DataHelper.ClanWars.MapRefreshTime < GameTime.ServerTime)
				ProlongLockMap();
			if (Info.ClanWarLogicallyFinished())
				return;
			if (_lastRequestTime + DataHelper.ClanWars.MapRefreshTime < GameTime.ServerTime)
				RequestChanges();
		}

		public void RequestChanges()
		{
			_lastRequestTime = GameTime.ServerTime;
			ClanWarsCommands.RequestClanWarChanges(Info.ClanWarId, Info.Version);
		}

		private void ProlongLockMap()
		{
			PerformWithLock(() =>
			{
				ClanWarsCommands.RequestProlongLockClanWarMap(Info.Version, Unlock);
				_lastRequestTime = GameTime.ServerTime;
			});
		}

		/// <summary>
		/// Once the map reports the war finished, the timer and update handlers are dropped; the
		/// short-state handler stays until Destroy.
		/// </summary>
		private void OnMapUpdated()
		{
			if (Info.ClanWarLogicallyFinished())
				StopUpdates();
		}

		public void Destroy()
		{
			Main.Instance.Session.ClanManager.ClanWars.Events.ShortClanWarStateChanged -= OnShortStateChanged;
			StopUpdates();
		}

		private void StopUpdates()
		{
			Main.Instance.TimeUpdater.TimeStepPerformed -= OnTimerTick;
			Info.OnUpdate -= OnMapUpdated;
		}

		/// <summary>
		/// The lock is set before the action runs, so a second request made before the server
		/// answers is refused with a wait message. The action itself must pass a callback that ends
		/// in Unlock, or the lock is never released.
		/// </summary>
		private void PerformWithLock(Action action)
		{
			if (_isLockedByUserRequest)
			{
				Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.ClanWars.Warning.Wait"));
				return;
			}
			SetIsLockedByUserRequest(true);
			action();
		}

		public void PlaceUnits(ClanWarPointInfo point, int slotIndex, System.Collections.Generic.IList<int> unitIds)
		{
			PerformWithLock(() =>
			{
				_lastRequestTime = GameTime.ServerTime;
				point.MarkSquadsDirty();
				ClanWarsCommands.RequestPlaceClanWarSquad(point.Id, slotIndex, Info.Version, unitIds, OnPlaceResponse);
				RefreshUnitsIfNeeded(point);
			});
		}

		private void OnPlaceResponse(ClanWarStateChangesResponse result)
		{
			// On failure the lock is released after the error window is shown.
			if (result.Result != ClanWarsOperationResult.SUCCESS)
			{
				// MANAGEMENT_FINISHED gets its own description; every other failure uses the
				// generic one.
				var lid = result.Result == ClanWarsOperationResult.MANAGEMENT_FINISHED
					? "LID.ClanWars.PlaceSquad.ErrorWindow.DescriptionFinished"
					: "LID.ClanWars.PlaceSquad.ErrorWindow.Description";
				var description = Localization.Get(lid);
				Main.Instance.Session.ClanManager.ShowDefaultErrorWindow(
					Localization.Get("LID.ClanWars.PlaceSquad.ErrorWindow.Title")
					, description
				);
				Unlock();
				return;
			}
			if (result.Result == ClanWarsOperationResult.SUCCESS && OnPlaceUnits != null)
			{
				Main.Instance.Session.ClanManager.ClanWars.ShortInfo.PlaceUnits();
				OnPlaceUnits();
			}
			Unlock();
		}

		public void MoveSquad(ClanWarPointInfo point, int slotIndex)
		{
			PerformWithLock(() =>
			{
				_lastRequestTime = GameTime.ServerTime;
				point.MarkSquadsDirty();
				ClanWarsCommands.RequestMoveClanWarSquad(Info.Version, point.Id, slotIndex, Unlock);
				RefreshUnitsIfNeeded(point);
			});
		}

		public void StartEditing()
		{
			PerformWithLock(() =>
			{
				ClanWarsCommands.RequestLockClanWarMap(Info.Version, ProcessStartEditing);
				_lastRequestTime = GameTime.ServerTime;
			});
		}

		/// <summary>
		/// Server changes are applied whatever the result, so a refused lock still refreshes the
		/// map and its locker; only SUCCESS switches Info into editing mode.
		/// </summary>
		private void ProcessStartEditing(ClanWarStateChangesResponse response)
		{
			Info.UpdateFromServer(response.Changes, response.Version, response.Locker, response.Result);
			if (response.Result == ClanWarsOperationResult.SUCCESS)
				Info.StartEditing();
			Unlock();
		}

		/// <summary>
		/// The placed and removed squads in EditorChanges are read into the request before
		/// StopEditing runs. Editing ends locally without waiting for the reply, which only
		/// unlocks.
		/// </summary>
		public void CompleteEditing()
		{
			PerformWithLock(() =>
			{
				ClanWarsCommands.RequestCompleteEditing(Info.EditorChanges.PlacedSquads, Info.EditorChanges.RemovedSquads,
					Unlock);
				_lastRequestTime = GameTime.ServerTime;
				Info.StopEditing();
			});
		}

		public void CancelEditing()
		{
			PerformWithLock(() =>
			{
				ClanWarsCommands.RequestCancelEditing(Unlock);
				_lastRequestTime = GameTime.ServerTime;
				Info.StopEditing();
			});
		}

		/// <summary>
		/// Both points are marked dirty because the squad leaves one and enters the other, but only
		/// the destination point is refreshed here.
		/// </summary>
		public void ReplaceSquad(ClanWarPointInfo previousPoint, int previousSlot, ClanWarPointInfo newPoint, int newSlot, System.Collections.Generic.IList<int> units)
		{
			PerformWithLock(() =>
			{
				_lastRequestTime = GameTime.ServerTime;
				previousPoint.MarkSquadsDirty();
				newPoint.MarkSquadsDirty();
				ClanWarsCommands.RequestReplaceSquad(previousPoint.Id, previousSlot, newPoint.Id, newSlot, units, Info.Version,
					Unlock);
				RefreshUnitsIfNeeded(newPoint);
			});
		}


		/// <summary>
		/// BeforeRequestUnitsInPoint is the callback given to UpdateIfDirty; it sends no change
		/// request once the war has logically finished.
		/// </summary>
		public void RefreshUnitsIfNeeded(ClanWarPointInfo point)
		{
			point.UpdateIfDirty(BeforeRequestUnitsInPoint);
		}

		private void BeforeRequestUnitsInPoint()
		{
			if (Info.ClanWarLogicallyFinished())
				return;
			RequestChanges();
		}

		private void Unlock()
		{
			SetIsLockedByUserRequest(false);
		}

		/// <summary>
		/// _isLockedByUserRequest is true from PerformWithLock until a response callback calls
		/// Unlock. _lastRequestTime is the server time of the latest request and feeds the
		/// MapRefreshTime checks in OnTimerTick.
		/// </summary>
		private bool _isLockedByUserRequest;
		private int _lastRequestTime;

		public bool IsLockedByUserRequest()
		{
			return _isLockedByUserRequest;
		}

		/// <summary>
		/// OnLockChanged fires only on a real transition, so a repeated Unlock does not notify
		/// listeners again.
		/// </summary>
		private void SetIsLockedByUserRequest(bool value)
		{
			if (_isLockedByUserRequest == value)
				return;
			_isLockedByUserRequest = value;
			if (OnLockChanged != null)
				OnLockChanged();
		}

		public void RemoveOurSquad()
		{
			PerformWithLock(() =>
			{
				_lastRequestTime = GameTime.ServerTime;
				ClanWarsCommands.RequestRemoveSquad(Info.Version, OnRemoveSquadResponse);
			});
		}

		private void OnRemoveSquadResponse(ClanWarStateChangesResponse result)
		{
			// Any failure is reported as the map being edited by someone else, and the lock is
			// released as in OnPlaceResponse.
			if (result.Result != ClanWarsOperationResult.SUCCESS)
			{
				var description = Localization.Get("LID.ClanWar.MapUi.IsEditedByDesc");
				Main.Instance.Session.ClanManager.ShowDefaultErrorWindow(
					Localization.Get("LID.ClanWars.PlaceSquad.ErrorWindow.Title")
					, description
				);
				Unlock();
				return;
			}
			if (result.Result == ClanWarsOperationResult.SUCCESS && OnRemoveUnits != null)
			{
				OnRemoveUnits();
			}
			Unlock();
		}
	}
}
