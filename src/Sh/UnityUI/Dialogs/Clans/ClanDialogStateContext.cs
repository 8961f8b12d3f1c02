/*
 * Describes one state of the clan dialog: the clan manager, the clan shown, the tabs as
 * localization key to page type, and the clan info being created or edited. The entry factories
 * build from the manager's membership. The nested ones (edit, clan info, emblem selection) point
 * BackContext at the parent, set ResetToBackContext, clear BackAction and reuse the parent's
 * dialog, forming a chain that pages use to go back. GetFirstTabType picks the tab shown first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Scripts.UnityUI.Dialogs.Clans;
using Sh.Clans;

namespace Sh.UnityUI.Dialogs.Clans {
	public class ClanDialogStateContext {
		/// <summary>
		/// Set only for a player outside a clan, so that state opens on the join search tab even
		/// though Create is listed first.
		/// </summary>
		private ClanPageType? _preferredPageType = null;

		public ClanDialogStateContext() {
		}

		public Sh.Clans.IClanManager Manager {
			get; private set;
		}

		public IClanData ClanData {
			get; private set;
		}

		public System.Action BackAction {
			get; private set;
		}

		public Dictionary<string, ClanPageType> Pages {
			get; private set;
		}

		public ClanDialogStateContext BackContext {
			get; private set;
		}

		public ClanDialog Dialog {
			get; private set;
		}

		public bool ResetToBackContext {
			get; private set;
		}

		public bool FromRoom {
			get; private set;
		}

		public CreateClanInfo ClanInfo {
			get; private set;
		}

		/// <summary>
		/// Entry state: a member gets their clan as ClanData with My clan and Search tabs; a
		/// non-member gets no ClanData, Create and Join tabs, and the preferred join tab.
		/// </summary>
		public static ClanDialogStateContext CreateContext(IClanManager clanManager, bool fromRoom, ClanDialog dialog, Action backAction = null) {
			ClanDialogStateContext context = new ClanDialogStateContext {
				Manager = clanManager,
				BackAction = backAction,
				FromRoom = fromRoom
			};
			Dictionary<string, ClanPageType> pages = new Dictionary<string, ClanPageType>();
			if (clanManager.IsPlayerInClan()) {
				context.ClanData = clanManager.GetPlayerClan();
				pages.Add("LID.ClanDialog.MyClanPage.Title", ClanPageType.Info);
				pages.Add("LID.ClanDialog.SearchPage.Title", ClanPageType.Search);
			} else {
				context._preferredPageType = ClanPageType.SearchToJoin;
				pages.Add("LID.ClanDialog.CreateClanPage.Title", ClanPageType.Create);
				pages.Add("LID.ClanDialog.JoinClanPage.Title", ClanPageType.SearchToJoin);
			}
			context.Pages = pages;
			context.Dialog = dialog;
			return context;
		}

		internal void CreateClanInfo(IClanData clanData) {
			ClanInfo = new CreateClanInfo(clanData);
		}

		/// <summary>
		/// ClanInfo is not carried over, so ClanEditPage.Init builds it from the player's clan;
		/// FromRoom stays false.
		/// </summary>
		public static ClanDialogStateContext CreateForEdit(ClanDialogStateContext context) {
			ClanDialogStateContext currentContext = new ClanDialogStateContext {
				Manager = context.Manager,
				BackAction = null,
				ClanData = context.ClanData,
				BackContext = context,
				ResetToBackContext = true
			};
			Dictionary<string, ClanPageType> pages = new Dictionary<string, ClanPageType>();
			pages.Add("LID.ClanDialog.MyClanPage.Title", ClanPageType.Edit);
			pages.Add("LID.ClanDialog.SearchPage.Title", ClanPageType.Search);
			currentContext.Pages = pages;
			currentContext.Dialog = context.Dialog;
			return currentContext;
		}

		/// <summary>
		/// Вызывается при нажатии по клану в списке клана (окно поиска клана или окно создания клана) или по клану игрока.
		/// </summary>
		public static ClanDialogStateContext CreateForClanInfo(ClanDialogStateContext context, IClanData clanData) {
			// The second tab depends on whether the player is in a clan, not on which clan is
			// shown.
			ClanDialogStateContext currentContext = new ClanDialogStateContext {
				Manager = context.Manager,
				BackAction = null,
				ClanData = clanData,
				BackContext = context,
				ResetToBackContext = true
			};
			Dictionary<string, ClanPageType> pages = new Dictionary<string, ClanPageType>();
			pages.Add("LID.ClanDialog.ClanInfoPage.Title", ClanPageType.Info);
			if (context.Manager.IsPlayerInClan()) {
				pages.Add("LID.ClanDialog.SearchPage.Title", ClanPageType.Search);
			} else {
				pages.Add("LID.ClanDialog.JoinClanPage.Title", ClanPageType.SearchToJoin);
			}
			currentContext.Pages = pages;
			currentContext.Dialog = context.Dialog;
			return currentContext;
		}

		/// <summary>
		/// Вызывается из окна редактирования клана при нажатии на кнопку "вернуться на выбор эмблемы".
		/// </summary>
		public static ClanDialogStateContext CreateForSelectEmblem(ClanDialogStateContext context) {
			// Passes the parent's ClanInfo along so emblem choice works on the edited or new
			// clan's data; ClanData is not copied. The emblem tab takes the My clan or Create
			// title depending on membership.
			ClanDialogStateContext currentContext = new ClanDialogStateContext {
				Manager = context.Manager,
				BackAction = null,
				BackContext = context,
				ClanInfo = context.ClanInfo,
				ResetToBackContext = true
			};
			Dictionary<string, ClanPageType> pages = new Dictionary<string, ClanPageType>();
			if (context.Manager.IsPlayerInClan()) {
				pages.Add("LID.ClanDialog.MyClanPage.Title", ClanPageType.SelectEmblem);
				pages.Add("LID.ClanDialog.SearchPage.Title", ClanPageType.Search);
			} else {
				pages.Add("LID.ClanDialog.CreateClanPage.Title", ClanPageType.SelectEmblem);
				pages.Add("LID.ClanDialog.JoinClanPage.Title", ClanPageType.SearchToJoin);
			}
			currentContext.Pages = pages;
			currentContext.Dialog = context.Dialog;
			return currentContext;
		}

		/// <summary>
		/// Same tabs as CreateForClanInfo, but as an entry state with no BackContext and with the
		/// caller's fromRoom and back action.
		/// </summary>
		internal static ClanDialogStateContext CreateContext(IClanManager clanManager, bool fromRoom, IClanData clanData, ClanDialog dialog, Action backAction) {
			ClanDialogStateContext context = new ClanDialogStateContext {
				Manager = clanManager,
				BackAction = backAction,
				FromRoom = fromRoom,
				ClanData = clanData
			};
			Dictionary<string, ClanPageType> pages = new Dictionary<string, ClanPageType>();
			pages.Add("LID.ClanDialog.ClanInfoPage.Title", ClanPageType.Info);
			if (clanManager.IsPlayerInClan()) {
				pages.Add("LID.ClanDialog.SearchPage.Title", ClanPageType.Search);
			} else {
				pages.Add("LID.ClanDialog.JoinClanPage.Title", ClanPageType.SearchToJoin);
			}
			context.Pages = pages;
			context.Dialog = dialog;
			return context;
		}

		public ClanInfoType GetClanInfoType() {
			if (Manager.IsPlayerInClan()) {
				// A member viewing no clan or their own clan's Id gets MyClan, and another clan
				// gives SomeClanButExsitsMy; a non-member always gets SomeClan.
				return (ClanData == null || ClanData.Id == Manager.GetPlayerClan().Id) ? ClanInfoType.MyClan : ClanInfoType.SomeClanButExsitsMy;
			} else {
				return ClanInfoType.SomeClan;
			}
		}

		public bool CanTryJoinToClan(ClanInfoType infoType, IClanData data) {
			switch (infoType) {
				case ClanInfoType.MyClan:
					return false;
				case ClanInfoType.SomeClanButExsitsMy:
					return false;
				case ClanInfoType.SomeClan:
					// Only this case asks the session's clan manager rather than this context's
					// Manager; unknown values throw.
					return Main.Instance.Session.ClanManager.CanTryJoinToClan(data);
				default:
					throw new ArgumentOutOfRangeException("infoType", infoType, null);
			}
		}

		public ClanPageType GetFirstTabType() {
			// Preferred type first, then the first value Pages enumerates, then Info when Pages is
			// empty; Pages must already be set, as each factory does.
			return _preferredPageType ?? (Pages.Count > 0 ? Pages.Values.ToList().First() : ClanPageType.Info);
		}

		public bool HasCreateClanInfo() {
			return ClanInfo != null;
		}

		/// <summary>
		/// Blank info for creating a clan, unlike the internal overload that builds from an
		/// existing clan.
		/// </summary>
		public void CreateClanInfo() {
			ClanInfo = new CreateClanInfo();
		}
	}
}
