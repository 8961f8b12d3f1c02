/*
 * Shows the main clan war screen. On Awake it attaches chat and starts loading two icons; each
 * icon is activated only from its load callback. Init stores the manager and hooks Refresh to
 * three manager and clan events. It then sets up the state and resource panels and the clan
 * emblem, and schedules one extra Refresh when members must wait. Refresh redraws the state panel
 * while the player is in a clan and the server has clan wars enabled, and hides the dialog when
 * they are disabled. Entering or leaving a clan hides it at once, and OnDestroy removes the four
 * handlers Init added.
 */
using System.Collections;
using Facebook.Unity;
using Scripts.UnityUI.Dialogs.Clans;
using Sh.Clans.ClanWars;
using Sh.ResourceLoading.Icons;
using Sh.UI;
using Sh.UnityUI.Dialogs.ClanWars.ResourcePanel;
using Sh.UnityUI.Dialogs.ClanWars.Squads;
using Sh.UnityUI.Dialogs.Clans;
using Sh.UnityUI.Dialogs.Tourney;
using Sh.UnityUI.GuiSystem;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.ClanWars
{
	public class ClanWarDialog : BaseDialog
	{
		[SerializeField]
		private ClanWarStatePanel _statePanel;

		[SerializeField]
		private Image _warriorIcon;

		[SerializeField]
		private RawIconLoader _warriorLoader;

		[SerializeField]
		private Image _magicianIcon;

		[SerializeField]
		private RawIconLoader _magicianLoader;

		[SerializeField]
		private ClanResourcePanel _resourcePanel;

		[SerializeField]
		private RectTransform _helpButtonTransform;

		[SerializeField]
		private ClanEmblemView _emblemPrefab;

		[SerializeField]
		private RectTransform _clanEmblemContainer;

		/// <summary>
		/// Set only in Init; Refresh and OnDestroy read it.
		/// </summary>
		private IClanWarsManager _manager;

		protected void Awake()
		{
			Main.Instance.GuiManager.AddChatTo(transform);
			
			// The icon GameObject is switched on only inside the load callback, so it appears once
			// its image has been loaded.
			_warriorLoader.Load(_warriorIcon, () =>
			{
				_warriorIcon.gameObject.SetActive(true);
			}, "clanWarWarrior");
			
			_magicianLoader.Load(_magicianIcon, () =>
			{
				_magicianIcon.gameObject.SetActive(true);
			}, "clanWarMag");
		}


		public void Init(ClanWarsManager manager, bool highlightChestButton)
		{
			_manager = manager;
			// The three subscriptions below all route to Refresh, so any of these events re-checks
			// clan membership and the server switch.
			manager.Events.CommandToServerSentOrReceived += Refresh;
			manager.Events.ShortClanWarStateChanged += Refresh;
			Main.Instance.Session.ClanManager.EventDispatcher.PlayerClanChanged += Refresh;
			Main.Instance.Session.ClanManager.EventDispatcher.PlayerEntersOrLeavesClan += OnPlayerEntersOrLeavesClan;
			
			_statePanel.Init(_manager);
			_resourcePanel.Init(highlightChestButton);

			InitClanEmblem();

			// The value goes straight into WaitForSeconds; zero or less schedules nothing.
			if (_manager.ClanMemberWaitingTime > 0)
				StartCoroutine(DelayedRefresh(_manager.ClanMemberWaitingTime));
		}

		/// <summary>
		/// Waits the given seconds, then calls Refresh once. Being a coroutine on this component,
		/// it ends with the object.
		/// </summary>
		private IEnumerator DelayedRefresh(int delay)
		{
			yield return new WaitForSeconds(delay);
			Refresh();
		}

		private void InitClanEmblem()
		{
			// The emblem is built only for a clan member. SetParent with false keeps its local
			// layout values instead of its world position.
			if (Main.Instance.Session.ClanManager.IsPlayerInClan())
			{
				var emblem = Instantiate(_emblemPrefab);
				emblem.Init(Main.Instance.Session.ClanManager.GetPlayerClan().Emblem);
				emblem.SubscribeToPlayerClanChanges();
				emblem.transform.SetParent(_clanEmblemContainer, false);
			}
		}

		/// <summary>
		/// Membership changes close the dialog instead of redrawing it.
		/// </summary>
		private void OnPlayerEntersOrLeavesClan()
		{
			Hide(false);
		}

		private void Refresh()
		{
			// Outside a clan nothing is redrawn; closing in that case is left to
			// OnPlayerEntersOrLeavesClan.
			if (!Main.Instance.Session.ClanManager.IsPlayerInClan())
				return;
			
			if (_manager.IsClanWarsEnabledOnServer())
			{
				_statePanel.Refresh();
			}
			else
			{
				Hide(false);
			}
		}
		
		public void OnHelpButtonClicked()
		{
			var tooltip = Main.Instance.GuiManager.ShowTooltip<SimpleTooltipWithHeaderLeftAligned>(
				GetComponentInParent<GuiBase>(), _helpButtonTransform.position);

			tooltip.Init(Localization.Get("LID.ClanWar.MainDialogTooltip.Title"),
				Localization.Get("LID.ClanWar.MainDialogTooltip.Description"));
		}

		public void OnClanWarLogClicked()
		{
			Main.Instance.GuiManager.ShowDialog<ClanWarHistory.ClanWarsHistoryDialog>();
		}
		

		public void OnClanInfoClicked()
		{
			Main.Instance.GuiManager.ShowDialog<ClanDialog>().Init(false, null, null);
		}

		public void OnRatingInfoClicked()
		{
			Main.Instance.GuiManager.ShowDialog<RatingAndFriendsDialog>()
				.SelectTab(RatingAndFriendsDialog.PageType.ClansRating);
		}

		/// <summary>
		/// Removes exactly the handlers added in Init, so destroyed dialogs no longer receive
		/// events.
		/// </summary>
		private void OnDestroy()
		{
			_manager.Events.CommandToServerSentOrReceived -= Refresh;
			_manager.Events.ShortClanWarStateChanged -= Refresh;
			Main.Instance.Session.ClanManager.EventDispatcher.PlayerClanChanged -= Refresh;
			Main.Instance.Session.ClanManager.EventDispatcher.PlayerEntersOrLeavesClan -= OnPlayerEntersOrLeavesClan;
		}

		/// <summary>
		/// Opening this dialog closes chat, hides the previous GUI and ignores clicks outside it.
		/// </summary>
		public override bool ShouldCloseChat()
		{
			return true;
		}

		public override bool ShouldHidePreviousGui()
		{
			return true;
		}

		public override bool ShouldBeClosedByClickOutside()
		{
			return false;
		}
	}
}
