/*
 * Immutable data for one clan carousel entry: the clan plus an optional dialog context and
 * callback. A null context makes the carousel item open a new clan dialog instead of switching
 * pages in the current one.
 */
using System;
using Sh.Clans;
using Sh.UnityUI.Dialogs.Clans;

namespace Scripts.UnityUI.Dialogs.Clans {
	public class ClanInfoItem {
		private readonly IClanData _clan;
		private readonly ClanDialogStateContext _context;
		private readonly Action _action;

		public ClanInfoItem(IClanData clan, ClanDialogStateContext context = null, Action action = null) {
			_clan = clan;
			_context = context;
			_action = action;
		}

		public IClanData GetClan() {
			return _clan;
		}

		public bool HasClanDialogContext() {
			return _context != null;
		}

		public ClanDialogStateContext GetClanDialogContext() {
			return _context;
		}

		public Action GetShowPreviousDialogAction() {
			return _action;
		}
	}
}
