/*
 * Shows the clan's member list for the last clan-war season, sortable by rating, clan resources or
 * donations. Each member is paired with the reward pretender that has the same game id, or null if
 * none, and wrapped in ClanWarHistoryMemberInfo. The wrapped members are sorted with the current
 * comparison and numbered from 1. Awake subscribes to clan-data and lock-state events and
 * OnDestroy unsubscribes; the throbber follows the lock state.
 */
using Sh.Clans;
using Sh.UnityUI.Dialogs.Clans;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Clans.ClanResource;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.ClanWars.ClanRewards
{
	public class LastClanWarSeasonStateDialog : BaseDialog
	{
		[SerializeField] 
		private ClanMembersCarousel _carousel;
		
		[SerializeField]
		private SortRatingButton[] _sortRatingButtons;

		[SerializeField] 
		private RectTransform _gradient;

		[SerializeField] 
		private GameObject _throbber;
		
		
		private IClanDataFull _clan;
		
		private Comparison<IClanMemberDataProvider> _sortDelegate;

		private IClanManager _clanManager;

		
		private void Awake()
		{
			// Rating is the default sort until a sort button changes it.
			_sortDelegate = ClanMember.SortByRating;
			_clanManager = Main.Instance.Session.ClanManager;
			_clanManager.EventDispatcher.ClanDataChanged += ClanDataChanged;
			_clanManager.EventDispatcher.LockStateChanged += OnClanLocked;
		}


		private void OnClanLocked()
		{
			_throbber.SetActive(_clanManager.IsLocked());
		}


		/// <summary>
		/// The clanData argument is ignored; Refresh reloads the player clan and resets the sort to
		/// rating, so any clan-data change drops the user's sort choice.
		/// </summary>
		private void ClanDataChanged(IClanDataFull clanData)
		{
			Refresh();
		}


		protected void OnDestroy()
		{
			_clanManager.EventDispatcher.ClanDataChanged -= ClanDataChanged;
			_clanManager.EventDispatcher.LockStateChanged -= OnClanLocked;
		}


		public void Refresh()
		{
			SetButtonsPressedState((int)SortRatingButton.ButtonsTypes.Rating);
			_sortDelegate = ClanMember.SortByRating;
			RefreshClanData(Main.Instance.Session.ClanManager.GetPlayerClan());
		}
		
		public void RefreshClanData(IClanDataFull clanData)
		{
			_clan = clanData;
			
			List<IClanMemberDataProvider> members = _clan.Members.ToList();
			int membersCount = members.Count;
			
			_carousel.Init(CreateMembersList(members), null);
			// The gradient shows only with fewer than 5 members: 4 members show it, 5 hide it.
			_gradient.gameObject.SetActive(membersCount < 5);
		}


		private List<IClanMembersListItem> CreateMembersList(IEnumerable<IClanMemberDataProvider> members)
		{
			List<IClanMembersListItem> result = new List<IClanMembersListItem>();
			
			List<IClanMemberDataProvider> allMembers = new List<IClanMemberDataProvider>();
			IReadOnlyCollection<PretenderForClanReward> rewardPretenders = Main.Instance.Session.ClanManager.GetClanResourceManager().GetPretendersForRewards();
			foreach (IClanMemberDataProvider member in members)
			{
				// A linear search runs for each member, and members without a pretender get null.
				PretenderForClanReward pretenderForClanReward = rewardPretenders.FirstOrDefault(item => item.GetId() == member.GameId);
				allMembers.Add(new ClanWarHistoryMemberInfo(member, pretenderForClanReward));
			}
			allMembers.Sort(_sortDelegate);
			
			// Places follow the sorted order, so the first member after sorting gets place 1.
			int place = 1;
			foreach (IClanMemberDataProvider member in allMembers)
			{
				result.Add(new ClanMembersListItem(member, place, true));
				place++;
			}

			return result;
		}


		public void OnSortByRating()
		{
			SetButtonsPressedState((int)SortRatingButton.ButtonsTypes.Rating);
			_sortDelegate = ClanMember.SortByRating;
			// Before any data is loaded, a sort button only changes the selection and the
			// comparison, which are used on the next refresh.
			if (_clan != null)
				RefreshClanData(_clan);
		}


		public void OnSortByClanResources()
		{
			SetButtonsPressedState((int)SortRatingButton.ButtonsTypes.Score);
			_sortDelegate = ClanMember.SortByClanResources;
			if (_clan != null)
				RefreshClanData(_clan);
		}


		public void OnSortByDonations()
		{
			SetButtonsPressedState((int)SortRatingButton.ButtonsTypes.Donations);
			_sortDelegate = ClanMember.SortByDonations;
			if (_clan != null)
				RefreshClanData(_clan);
		}


		/// <summary>
		/// The index is the ButtonsTypes value cast to int, so the array order must match the enum
		/// order.
		/// </summary>
		private void SetButtonsPressedState(int pressedButtonIdx)
		{
			for (var i = 0; i < _sortRatingButtons.Length; i++)
			{
				_sortRatingButtons[i].SetPressedState(i == pressedButtonIdx);
			}
		}
	}
}
