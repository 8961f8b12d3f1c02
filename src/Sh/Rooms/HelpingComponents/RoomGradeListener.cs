/*
 * Raises RoomUpgraded whenever a room accepted by the given predicate completes construction in
 * the player's own location.
 */
using System;

namespace Sh.Rooms.HelpingComponents
{
	public class RoomGradeListener
	{
		public delegate bool CheckRoomDelegate(RoomBase room);
		public event Action<RoomBase> RoomUpgraded;
		
		private readonly CheckRoomDelegate _checkRoomDelegate;

		public RoomGradeListener(CheckRoomDelegate checkRoomDelegate)
		{
			_checkRoomDelegate = checkRoomDelegate;
			AfterLocationLoadedCommands.Instance.AfterOurLocationLoaded += OnOurLocationLoaded;
			AfterLocationLoadedCommands.Instance.BeforeLocationDestruction += OnBeforeLocationDestroyed;
			// If the location is already loaded, the listener hooks into rooms at once instead of
			// waiting for the load event.
			if (Game.IsOurNormalLocation())
				OnOurLocationLoaded();
		}

		public static RoomGradeListener CreateForThroneRoom()
		{
			return new RoomGradeListener(room => room.Room.Type == Settings.Room.Types.Type.THRONE);
		}

		private void OnOurLocationLoaded()
		{
			Game.Instance.Location.Rooms.OnRoomConstructionComplete += OnRoomConstructionComplete;
		}

		private void OnBeforeLocationDestroyed()
		{
			if (Game.IsOurNormalLocation())
				Game.Instance.Location.Rooms.OnRoomConstructionComplete -= OnRoomConstructionComplete;
		}

		private void OnRoomConstructionComplete(RoomBase room)
		{
			if (_checkRoomDelegate(room) && RoomUpgraded != null)
				RoomUpgraded(room);
		}

		public void Dispose()
		{
			AfterLocationLoadedCommands.Instance.AfterOurLocationLoaded -= OnOurLocationLoaded;
			AfterLocationLoadedCommands.Instance.BeforeLocationDestruction -= OnBeforeLocationDestroyed;
			// Also removes the construction handler if the player's own location is still active.
			OnBeforeLocationDestroyed();
		}
	}
}
