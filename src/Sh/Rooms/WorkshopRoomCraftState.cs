/*
 * Wraps the stored craft record together with its portioned timing process and answers timing and
 * completion queries by delegating to the process. Save rebuilds the record with the process's
 * current data. Completion is latched once: a record loaded with rewards starts complete, and
 * otherwise CheckForComplete sets it when real time left reaches zero.
 */
using Sh.ServerInteraction;
using static Sh.ServerInteraction.WorkshopRoomEntry.Types;
using static Sh.Settings.CraftRules.Types;
using Sh.Units;
using Sh.Utils.Log;
using UnityEngine;

namespace Sh.Rooms 
{
    public class WorkshopRoomCraftState		
	{
		readonly RoomPortionedProcess _process;
		readonly CraftState _originData;
		bool _isComplete;
						
		WorkshopRoomCraftState(RoomPortionedProcess process, CraftState state)
		{
			_process = process;
			_originData = state;
			// A loaded record that already carries rewards counts as finished, so the room treats
			// it as ready to collect.
			_isComplete = !state.CraftRewardsNullOrEmpty;
		}

		public int ElementId
		{
			get { return _originData.ElementId; }
		}

		public int BaseFullDuration
		{
			get { return _originData.Duration; }
		}

		public bool HasAdditionalPieceId
		{
			get { return _originData.HasAdditionalPieceId; }
		}

		public int AdditionalPieceId
		{
			get { return _originData.AdditionalPieceId; }
		}

		public static WorkshopRoomCraftState CreateFromState(RoomPortionedProcess process, CraftState state)
		{
			return new WorkshopRoomCraftState(process, state);
		}
		
		public CraftState Save()
		{
			return new CraftState(_originData.ElementId,
				_originData.Duration,
				_originData.HasAdditionalPieceId ? (int?) _originData.AdditionalPieceId : null,
				_originData.CraftRewardsList,
				_process.Save());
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

			// Once latched, completion is never reset; the portion is recalculated first so the
			// saved process reflects the finished time.
			if (!_isComplete && GetRealLeftTime() <= 0)
			{
				_process.RecalculateCompletedPortion();
				_isComplete = true;
			}
		}


	}
}
