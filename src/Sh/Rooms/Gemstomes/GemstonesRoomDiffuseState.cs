/*
 * Holds one diffuse job of a gemstones room, restored from a server DiffuseState. Its timing is
 * delegated to a RoomPortionedProcess, and its reward is built from the stored resources.
 * Completion is latched: it is set at load if no time is left, or later through CheckForComplete.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using static Sh.ServerInteraction.GemstoneRoomEntry.Types;
using Sh.Settings;

namespace Sh.Rooms.Gemstomes
{
	public class GemstonesRoomDiffuseState
	{
		public readonly ReadOnlyCollection<CraftPieceCount> CraftPieces;
		public readonly IList<Reward> Rewards;
		
		private readonly RoomPortionedProcess _process;
		private bool _isComplete;
		private readonly Settings.Resources _diffuseResources;

		public GemstonesRoomDiffuseState(DiffuseState state, WorkersContainer workersContainer)
		{
			_diffuseResources = state.DiffuseResources;
			CraftPieces = state.CraftPiecesList;
			Rewards = new List<Reward> { ResourcesCollection.CreateFromData(_diffuseResources).AsReward() };
			
			var processDataSupplier = new GemstoneRoomPortionedProcessDataSupplier(this, workersContainer);
			_process = RoomPortionedProcess.CreateFromServer(processDataSupplier, state.DiffusePortion);
			// A job loaded with no real time left counts as complete at once.
			_isComplete = _process.GetRealLeftTime() <= 0;
		}

		/// <summary>
		/// Writes back the process state together with the unchanged resources and craft pieces, so
		/// Save mirrors the constructor's input.
		/// </summary>
		public DiffuseState Save()
		{
			return new DiffuseState(_process.Save(), _diffuseResources, CraftPieces);
		}

		public void RecalculatePortion()
		{
			_process.RecalculateCompletedPortion();
		}

		public int GetRealFullTime()
		{
			return _process.GetRealFullTime();
		}

		public int GetBaseLeftTime()
		{
			return _process.GetBaseLeftTime();
		}

		public int GetRealLeftTime()
		{
			return _process.GetRealLeftTime();
		}

		public bool IsComplete()
		{
			return _isComplete;
		}

		public void CheckForComplete()
		{
			// Runs only on the first check that finds no time left; it recalculates the completed
			// portion and then latches completion.
			if (!_isComplete && GetRealLeftTime() <= 0f)
			{
				_process.RecalculateCompletedPortion();
				_isComplete = true;
			}
		}
	}
}
