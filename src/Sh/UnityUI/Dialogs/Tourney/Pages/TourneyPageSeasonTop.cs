/*
 * Shows the leaderboard for one tourney season as a carousel, with season reward cards placed
 * before the leaders they apply to, plus a bottom panel for the current player. Init stores the
 * season number and back callback, subscribes to top and score change events (removed in
 * OnDestroy), and calls Refresh. Refresh requests data and shows a throbber until the season's
 * record is loaded. The player panel can appear only when the season manager treats the season as
 * current or finished.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using static Sh.Settings.TourneySeason.Types;
using Sh.Tourney;
using Sh.Tourney.Seasons;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Tourney.Pages
{
	public class TourneyPageSeasonTop : SlidingDialogPage
	{
		[System.Serializable]
		private struct TopPanel
		{
			[SerializeField]
			private GameObject _throbber;
			[SerializeField]
			private TourneySeasonTopCarousel _carousel;
			[SerializeField]
			private GameObject _noDataBlock;
			public void ShowThrobber()
			{
				_throbber.SetActive(true);
				_noDataBlock.SetActive(false);
				_carousel.gameObject.SetActive(false);
			}

			public void Show(List<TourneySeasonTopCarouselItem.ItemData> data)
			{
				_throbber.SetActive(false);
				_noDataBlock.SetActive(false);
				_carousel.gameObject.SetActive(true);
				// Forces a canvas update after activating the carousel, so Init runs against the
				// refreshed layout.
				Canvas.ForceUpdateCanvases();
				_carousel.Init(data, null);
			}
		}
		[System.Serializable]
		private struct BottomPanel
		{
			[SerializeField]
			private GameObject _object;
			[SerializeField]
			private TourneySeasonTopPlayerPanel _playerPanel;
			public void Hide()
			{
				_object.SetActive(false);
			}

			public void Show(SeasonLeadersRecord.Leader data)
			{
				if (data == null)
				{
					Hide();
					return;
				}
				_playerPanel.Show(data);
				_object.SetActive(true);
			}
		}
		[SerializeField]
		private TopPanel _topPanel;
		[SerializeField]
		private BottomPanel _bottomPanel;
		private int _seasonNumber;
		private System.Action _backButtonCallback;
		
		public override string GetCaption()
		{
			return Localization.Get("LID.TourneyDialog.SeasonPage.Season$1", _seasonNumber);
		}

		protected void OnDestroy()
		{
			Manager.FullTops.Changed -= OnChanged;
			Manager.CurrentSeasonState.CurrentPlayerScoreChanged -= OnPlayerScoreChanged;
		}

		public void Init(int seasonNumber, System.Action backButtonCallback)
		{
			_backButtonCallback = backButtonCallback;
			_seasonNumber = seasonNumber;
			
			Manager.FullTops.Changed += OnChanged;
			Manager.CurrentSeasonState.CurrentPlayerScoreChanged += OnPlayerScoreChanged;
			Refresh();
		}
		private void OnPlayerScoreChanged()
		{
			if (IsCurrentOrLastSeason())
			{
				Refresh();
			}
		}

		private bool IsCurrentOrLastSeason()
		{
			return Manager.CurrentSeasonState.IsCurrentOrFinishedSeason(_seasonNumber);
		}

		private void OnChanged(int seasonNumber)
		{
			// Change events for other seasons are ignored.
			if (_seasonNumber != seasonNumber)
			{
				return;
			}
			Refresh();
		}

		private void Refresh()
		{
			if (IsCurrentOrLastSeason())
			{
				Manager.CurrentSeasonState.RefreshCurrentLeadersIfNeeded();
			}
			
			Manager.FullTops.RequestIfNeeded(_seasonNumber);

			var recordOfSeason = Manager.FullTops.Get(_seasonNumber);
			if (!recordOfSeason.DataLoaded)
			{
				_bottomPanel.Hide();
				_topPanel.ShowThrobber();
				return;
			}

			var data = new List<TourneySeasonTopCarouselItem.ItemData>();

			// Rewards are sorted in ascending order by lowest place and consumed from the front as
			// leaders pass each reward's threshold.
			var unusedSeasonRewards = DataHelper.Tourney.GetSeasonRewards().ToList();
			unusedSeasonRewards.Sort(SortRewards);
			
			foreach (var leader in recordOfSeason.Leaders.Get())
			{
				// At most one reward is inserted per leader. Example: with rewards starting at
				// places 1 and 4 and leaders at places 1 to 5, the order is reward 1, leader 1,
				// leader 2, leader 3, spacing, reward 4, leader 4, leader 5.
				if (unusedSeasonRewards.Count > 0 && leader.Place >= unusedSeasonRewards[0].Places.Min)
				{
					AddSeasonRewardItemToList(data, unusedSeasonRewards[0]);
					unusedSeasonRewards.RemoveAt(0);
				}
				
				data.Add(new TourneySeasonTopCarouselItem.ItemData(leader));
			}

			// Rewards whose threshold no loaded leader reached are appended at the end.
			foreach (var unusedSeasonReward in unusedSeasonRewards)
			{
				AddSeasonRewardItemToList(data, unusedSeasonReward);
			}
			
			_topPanel.Show(data);

			SeasonLeadersRecord.Leader bottomData = null;
			
			if (IsCurrentOrLastSeason())
			{
				// A player who is not among the loaded leaders but has a score gets a constructed
				// entry with place int.MaxValue and the current score.
				if (recordOfSeason.Leaders.ContainsPlayer(Game.Id))
				{
					bottomData = recordOfSeason.Leaders.GetPlayer(Game.Id);
				}
				else if(Manager.CurrentSeasonState.HasCurrentPlayerScore())
				{
					bottomData = new SeasonLeadersRecord.Leader(Main.Instance.Session.Owner.AsCharacterProto(), 
						Main.Instance.Session.ClanManager.IsPlayerInClan() ? Main.Instance.Session.ClanManager.GetPlayerClan().AsProto() : null,
						int.MaxValue, 
						Manager.CurrentSeasonState.GetCurrentPlayerScore(), 
						0);
				}
			}
			
			if (bottomData != null)
			{
				_bottomPanel.Show(bottomData);
			}
			else
			{
				_bottomPanel.Hide();
			}
		}

		private static void AddSeasonRewardItemToList(List<TourneySeasonTopCarouselItem.ItemData> list, TourneySeasonReward reward)
		{
			// A spacing item separates a reward card from whatever precedes it; a card at the
			// start of the list gets no spacing.
			if (list.Count > 0)
			{
				list.Add(TourneySeasonTopCarouselItem.ItemData.CreateForSpacing());
			}
			list.Add(new TourneySeasonTopCarouselItem.ItemData(reward));
		}

		private int SortRewards(TourneySeasonReward a, TourneySeasonReward b)
		{
			// Gives ascending order by Places.Min, computed by subtraction.
			return a.Places.Min - b.Places.Min;
		}

		private static TourneyManager Manager => Main.Instance.Session.TourneyManager;

		public override bool HasInfoButton()
		{
			return false;
		}

		public override void HandleInfoButton(GameObject buttonObject)
		{

		}

		public override bool HasBackButton()
		{
			return true;
		}

		public override void HandleBackButton()
		{
			if (_backButtonCallback != null)
			{
				_backButtonCallback();
			}
		}
	}
}
