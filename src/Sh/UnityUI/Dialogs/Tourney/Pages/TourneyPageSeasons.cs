/*
 * Lists tourney seasons in a carousel: the current or upcoming season first when there is one,
 * then finished seasons from newest to oldest. Refresh runs on Init and whenever the history or
 * the current season changes. While the history request is pending, it shows only a throbber. A
 * coroutine polls the current season state once per real-time second.
 */
using System.Linq;
using Sh.ServerInteraction;
using Sh.Tourney;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Tourney.Pages
{
	public class TourneyPageSeasons : SlidingDialogPage
	{
		[SerializeField]
		private GameObject _throbber;
		[SerializeField]
		private TourneySeasonsCarousel _carousel;
		
		public override string GetCaption()
		{
			return Localization.Get("LID.TourneyDialog.SeasonsPage.Caption");
		}

		public override bool HasInfoButton()
		{
			return false;
		}

		public override void HandleInfoButton(GameObject buttonObject)
		{

		}
		private System.Action<int> _showSeasonTopCallback;
		protected void Awake()
		{
			// WaitForSecondsRealtime keeps the one-second polling interval independent of
			// Time.timeScale.
			StartCoroutine(AutoRefreshCoroutine());
		}
		
		private static System.Collections.IEnumerator AutoRefreshCoroutine()
		{
			while (true)
			{
				yield return new WaitForSecondsRealtime(1f);
				Manager.CurrentSeasonState.RefreshCurrentSeasonIfNeeded();
			}
		}

		public void Init(System.Action<int> showSeasonTopCallback)
		{
			// The callback takes a season number and is handed to every carousel item.
			_showSeasonTopCallback = showSeasonTopCallback;
			Manager.History.Changed += Refresh;
			Manager.CurrentSeasonState.SeasonChanged += Refresh;
			Refresh();
		}
		
		protected void OnDestroy()
		{
			Manager.History.Changed -= Refresh;
			Manager.CurrentSeasonState.SeasonChanged -= Refresh;
		}

		private void Refresh()
		{
			// Requests are issued before state is read, so the carousel reflects what is known
			// now, and later change events trigger another Refresh.
			Manager.History.RefreshSeasonsHistoryIfNeeded();
			Manager.CurrentSeasonState.RefreshCurrentSeasonIfNeeded();

			if (Manager.History.IsWaitingForResponse())
			{
				_throbber.SetActive(true);
				return;
			}

			_throbber.SetActive(false);
			
			var data = new System.Collections.Generic.List<TourneySeasonCarouselData>();

			if (Manager.CurrentSeasonState.HasActiveSeason() || Manager.CurrentSeasonState.HasTimeToNextSeason())
			{
				data.Add(TourneySeasonCarouselData.CreateForCurrentState(_showSeasonTopCallback));
			}

			data.AddRange(Manager.History.GetSortedFromLastToFirst()
				.Select((TourneySeasonsHistoryResponse.Types.TourneyWithLeaders finishedSeason) =>
					TourneySeasonCarouselData.CreateForFinishedSeason(finishedSeason, _showSeasonTopCallback)));

			_carousel.RefreshWithNewData(data, CarouselRefreshStrategy.RememberRectIndex);
		}

		private static TourneyManager Manager => Main.Instance.Session.TourneyManager;

		public override bool HasBackButton()
		{
			return false;
		}

		public override void HandleBackButton()
		{

		}
	}
}
