/*
 * Keeps one LotteryController per lottery id and forwards server state responses to them. While
 * our normal location is loaded, it listens for finished room construction. When a throne room
 * completes, every lottery rebuilds for the new grade. Dispose removes the location hooks and also
 * detaches from the room event.
 */
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.Utils.Log;
using System.Collections.Generic;

namespace Sh.Lottery
{
	// controller of lotteries for one player
	public class LotteriesManager
	{
		readonly Dictionary<int, LotteryController> _lotteries = new Dictionary<int, LotteryController>(); // key is lottery id

		public LotteriesManager()
		{
			AfterLocationLoadedCommands.Instance.AfterOurLocationLoaded += OnLocationCreated;
			AfterLocationLoadedCommands.Instance.BeforeLocationDestruction += OnBeforeLocationDestroyed;
		}

		/// <summary>
		/// A new id creates a controller. A state request is sent for new and known ids alike.
		/// </summary>
		public void AddOrUpdateLottery(int lotteryId, int endTime)
		{
			if (!_lotteries.ContainsKey(lotteryId))
			{
				var controller = new LotteryController(lotteryId, endTime);
				_lotteries.Add(lotteryId, controller);
			}
			_lotteries[lotteryId].ForceRequestLotteryState();
		}

		public void FinishLottery(int lotteryId)
		{
			if (_lotteries.ContainsKey(lotteryId))
			{
				_lotteries.Remove(lotteryId);
			}
		}

		public void HandleLotteryState(LotteryStateResponse state)
		{
			// The indexer throws KeyNotFoundException for an id that was never added or has
			// already been finished.
			var controller = _lotteries[state.LotteryId];
			controller.SetState(state);
		}

		public bool HasLottery(int id)
		{
			return _lotteries.ContainsKey(id);
		}

		public LotteryController GetLottery(int id)
		{
			if (HasLottery(id)) { return _lotteries[id]; }

			Logger.Error("Can't find lottey model with id " + id);
			return null;
		}

		public void Dispose()
		{
			AfterLocationLoadedCommands.Instance.AfterOurLocationLoaded -= OnLocationCreated;
			AfterLocationLoadedCommands.Instance.BeforeLocationDestruction -= OnBeforeLocationDestroyed;

			// Also detaches from room construction, as if the location were being destroyed.
			OnBeforeLocationDestroyed();
		}

		void OnLocationCreated()
		{
			if (Game.IsOurNormalLocation())
			{
				Game.Instance.Location.Rooms.OnRoomConstructionComplete += OnRoomConstructionComplete;
				return;
			}
		}

		void OnBeforeLocationDestroyed()
		{
			if (Game.IsOurNormalLocation())
			{
				Game.Instance.Location.Rooms.OnRoomConstructionComplete -= OnRoomConstructionComplete;
				return;
			}
		}

		void OnRoomConstructionComplete(Rooms.RoomBase room)
		{
			// Only throne room completions matter, since spin prices and prizes depend on throne
			// grade.
			if (room.Room.Type != Settings.Room.Types.Type.THRONE)
			{
				return;
			}

			foreach (var p in _lotteries)
			{
				p.Value.OnThroneRoomUpgraded();
			}
		}
	}
}
