/*
 * Dialog for one clan war map point that switches between management, progress, squads and
 * no-participants pages. Init subscribes to map info updates, squad arrival and lock changes,
 * which all run Refresh, and to short state changes; OnDestroy removes those handlers. Refresh
 * waits behind a throbber until the point's squads are loaded. It then picks the page type, shows
 * only the matching page and sets up the progress/squads switch.
 */
using System;
using Scripts.UnityUI.Dialogs;

using Sh.Clans.ClanWars;
using Sh.Clans.ClanWars.MapInfo;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;
using Log = Sh.Utils.Log;


namespace Sh.UnityUI.Dialogs.ClanWars
{
	public class ClanWarPointDialog : BaseDialog
	{
		[SerializeField] private Text _title;
		[SerializeField] private Text _rewardValue;
		[SerializeField] private RectTransform _switchProgressButton;
		[SerializeField] private RectTransform _squadIcon;
		[SerializeField] private RectTransform _backIcon;
		[SerializeField] private GameObject _bottomInfoContainer;
		/// <summary>
		/// RefreshPage logs an error and stops when no page matches the current type.
		/// </summary>
		[SerializeField] private ClanWarPointPage[] _pages;
		[SerializeField] private GameObject _throbber;


		[Serializable]
		public enum ClanWarPointPageType
		{
			Management,
			Progress,
			Squads,
			NoParticipants,
		}


		[Serializable]
		public abstract class ClanWarPointPage : MonoBehaviour
		{
			public abstract void Init(ClanWarPointInfo info, ClanWarMapManager manager);
			public abstract void Refresh();
			public abstract ClanWarPointPageType PageType { get; }
		}


		private ClanWarMapInfo _info;
		private ClanWarPointInfo _currentPoint;
		private ClanWarPointPageType _currentPageType;
		private ClanWarMapManager _manager;


		public void Init(ClanWarPointInfo currentPoint, ClanWarMapManager manager)
		{
			_info = currentPoint.MapInfo;
			_manager = manager;
			_info.OnUpdate += Refresh;
			Main.Instance.Session.ClanManager.ClanWars.Events.ShortClanWarStateChanged += OnShortStateChanged;
			_currentPoint = currentPoint;
			_currentPoint.SquadsReceived += Refresh;
			_manager.OnLockChanged += Refresh;
			_title.text = Localization.Get(_currentPoint.PointName);
			_rewardValue.text = StringUtils.FormatInt(_currentPoint.ActivityResource);
			// Stays hidden until RefreshPage decides whether the current page type needs it.
			_switchProgressButton.gameObject.SetActive(false);

			foreach (var page in _pages)
				page.Init(currentPoint, manager);

			Refresh();
		}

		private void OnShortStateChanged()
		{
			if (!Main.Instance.Session.ClanManager.ClanWars.ShortInfo.IsClanWarsEnabledOnServer())
			{
				Log.Logger.Warning("ClanWarPointDialog.OnShortStateChanged clan wars disabled");
				// Closes the dialog when clan wars are off on the server, instead of refreshing
				// units.
				Hide(false);
				return;
			}
			_manager.RefreshUnitsIfNeeded(_currentPoint);
		}

		private void InitCurrentPageType()
		{
			// Management is chosen only for the war the player's clan is in now, and only if that
			// war can be managed.
			if (_info.ClanWarId == Main.Instance.Session.ClanManager.ClanWars.ShortInfo.ClanWarId)
			{
				var canControl = Main.Instance.Session.ClanManager.ClanWars.ClanWarCanBeManaged();
				if (canControl)
				{
					_currentPageType = ClanWarPointPageType.Management;
					return;
				}
			}

			// Otherwise, a point with zero clans gets NoParticipants. Any other point gets
			// Progress, unless the user switched to Squads, which is kept across refreshes.
			var clansCount = _currentPoint.GetClansCount();
			if (clansCount == 0)
				_currentPageType = ClanWarPointPageType.NoParticipants;
			else if (_currentPageType != ClanWarPointPageType.Squads)
				_currentPageType = ClanWarPointPageType.Progress;
		}

		private void Refresh()
		{
			// Dirty squads trigger a reload and keep the throbber up. Refresh is subscribed to
			// SquadsReceived, so it runs again when squads arrive.
			if (_currentPoint.IsSquadsDirty)
			{
				_manager.RefreshUnitsIfNeeded(_currentPoint);
				_throbber.SetActive(true);
				return;
			}
			// The throbber also shows while the manager is locked by a user request. OnLockChanged
			// re-runs Refresh.
			_throbber.SetActive(_manager.IsLockedByUserRequest());

			InitCurrentPageType();
			RefreshPage();
		}

		private void RefreshPage()
		{
			ClanWarPointPage currentPage = null;
			foreach (var page in _pages)
			{
				bool active = page.PageType == _currentPageType;
				page.gameObject.SetActive(active);
				_bottomInfoContainer.SetActive(_currentPageType != ClanWarPointPageType.Squads);
				if (active)
					currentPage = page;
			}

			if (currentPage == null)
			{
				Log.Logger.Error("Can't find valid page for this page type " + _currentPageType + "!");
				return;
			}

			// Progress shows the switch with the squad icon, and Squads shows it with the back
			// icon. Management and NoParticipants hide it.
			switch (_currentPageType)
			{
				case ClanWarPointPageType.Management:
					_switchProgressButton.gameObject.SetActive(false);
					break;
				case ClanWarPointPageType.Progress:
					_switchProgressButton.gameObject.SetActive(true);
					_backIcon.gameObject.SetActive(false);
					_squadIcon.gameObject.SetActive(true);
					break;
				case ClanWarPointPageType.Squads:
					_switchProgressButton.gameObject.SetActive(true);
					_backIcon.gameObject.SetActive(true);
					_squadIcon.gameObject.SetActive(false);
					break;
				case ClanWarPointPageType.NoParticipants:
					_switchProgressButton.gameObject.SetActive(false);
					break;
				default:
					Log.Logger.Error("Unexpected PageType " + _currentPageType);
					break;
			}

			currentPage.Refresh();
		}

		private void OnDestroy()
		{
			_info.OnUpdate -= Refresh;
			_currentPoint.SquadsReceived -= Refresh;
			_manager.OnLockChanged -= Refresh;
			Main.Instance.Session.ClanManager.ClanWars.Events.ShortClanWarStateChanged -= OnShortStateChanged;
		}

		public void OnSwitchButtonClicked()
		{
			// Toggles between Progress and Squads. From any other page type it goes to Progress.
			_currentPageType = ((_currentPageType == ClanWarPointPageType.Progress) ? ClanWarPointPageType.Squads : ClanWarPointPageType.Progress);
			RefreshPage();
		}
	}
}
