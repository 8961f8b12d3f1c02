/*
 * Wraps one clan war history entry for the history carousel, exposing its fields and its own copy
 * of the clan position list, and tracks whether the user asked to open that war.
 * TryGetLoadClanWarState sets the waiting flag and raises OnTryLoadClanWarState, which the history
 * dialog handles.
 */
using System;
using System.Collections.Generic;
using Sh.ServerInteraction;


namespace Sh.UnityUI.Dialogs.ClanWars.ClanWarHistory
{
	public class ClanWarHistoryCarouselData
	{
		private readonly ClanWarsHistoryResponse.Types.ClanWarHistoryEntry _history;
		private bool _waitClanWarState;


		public event Action<ClanWarHistoryCarouselData> OnTryLoadClanWarState;


		public ClanWarHistoryCarouselData(ClanWarsHistoryResponse.Types.ClanWarHistoryEntry history)
		{
			_history = history;
			_waitClanWarState = false;
			// A new list, so the carousel item can sort it in place without reordering the entry's
			// own list.
			ClanPositionsList = new List<ClanWarsHistoryResponse.Types.ClanPosition>(_history.ClanPositionsList);
		}


		public bool HasClanWarId => _history.HasClanWarId;
		public long ClanWarId => _history.ClanWarId;
		public int EndTime => _history.EndTime;
		public List<ClanWarsHistoryResponse.Types.ClanPosition> ClanPositionsList { get; private set; }
		public int ClanRating => _history.ClanRating;
		public int ClanResource => _history.ClanResource;
		public bool IsWaitClanWarState => _waitClanWarState;


		public void TryGetLoadClanWarState()
		{
			_waitClanWarState = true;

			if (OnTryLoadClanWarState != null)
				OnTryLoadClanWarState(this);
		}
	}
}
