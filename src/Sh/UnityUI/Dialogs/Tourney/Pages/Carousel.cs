/*
 * Shows tourney seasons in two scrolling lists. The first list holds one item for the current
 * season state and one for each finished season. The current-state item runs a countdown
 * coroutine. A finished-season item shows its top three leaders. Clicking an item passes its
 * season number to a callback. The second list holds one row per leader, reward range or blank
 * spacer. Each row creates its player or reward panel once and reuses it when the row is filled
 * with new data.
 */
using Sh.ServerInteraction;
using Sh.Tourney.Seasons;
using Sh.UnityUI.Dialogs.Clans;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Linq;
using TourneySeasonReward = Sh.Settings.TourneySeason.Types.TourneySeasonReward;
using Scripts.UnityUI.Dialogs.AdminMessages;
using Sh.UI;
using Scripts.UnityUI;
using Scripts.UnityUI.Dialogs.Clans;
using Object = UnityEngine.Object;

namespace Sh.UnityUI.Dialogs.Tourney.Pages
{
	/// <summary>
	/// Immutable data for one entry in the seasons list, built only through the two factories
	/// below. A current-state entry has a null TourneyWithLeaders, because that item reads live
	/// state from the tourney manager instead.
	/// </summary>
	public class TourneySeasonCarouselData
	{
		public readonly TourneySeasonsHistoryResponse.Types.TourneyWithLeaders TourneyWithLeaders;
		public readonly bool IsCurrentStatePanel;
		public readonly System.Action<int> ShowSeasonTopCallback;

		private TourneySeasonCarouselData(TourneySeasonsHistoryResponse.Types.TourneyWithLeaders leaders,
			bool isCurrentStatePanel, System.Action<int> showSeasonTopCallback)
		{
			TourneyWithLeaders = leaders;
			IsCurrentStatePanel = isCurrentStatePanel;
			ShowSeasonTopCallback = showSeasonTopCallback;
		}

		public static TourneySeasonCarouselData CreateForCurrentState(System.Action<int> showSeasonTopCallback)
		{
			return new TourneySeasonCarouselData(null, true, showSeasonTopCallback);
		}

		public static TourneySeasonCarouselData CreateForFinishedSeason(TourneySeasonsHistoryResponse.Types.TourneyWithLeaders finishedSeason,
			System.Action<int> showSeasonTopCallback)
		{
            return new TourneySeasonCarouselData(finishedSeason, false, showSeasonTopCallback);
		}
	}

	public class TourneySeasonCarouselItem : CarouselItem<TourneySeasonCarouselData>
	{
		[SerializeField] private SeasonCaptionPanel _seasonCaptionPanel;
		[SerializeField] private CurrentSeasonStatePanel _seasonStatePanel;
		[SerializeField] private FinishedSeasonPanel _finishedSeasonPanel;

		public override TourneySeasonCarouselData Data { get; protected set; }

		/// <summary>
		/// The enumerator handed to Main.Instance. It also acts as the loop's run flag: the
		/// UpdateTimer loop keeps going only while this field is non-null.
		/// </summary>
		private IEnumerator _coroutine;
		private System.Action<int> _showSeasonTopCallback;
		/// <summary>
		/// Passed to the click callback. It is 0 when the current-state item finds no active
		/// season.
		/// </summary>
		private int _seasonNumber;

		public override void Init(TourneySeasonCarouselData data)
		{
           Data = data;
			// The flag picks the layout. Each branch turns on its own panels and turns off the
			// other's, so one item can be refilled with either kind of data.
			if (Data.IsCurrentStatePanel)
			{
				InitCurrentSeasonState(Data.ShowSeasonTopCallback);
			}
			else
			{
				InitFinishedSeason(Data.TourneyWithLeaders, Data.ShowSeasonTopCallback);
			}
		}

		public override void Clear()
		{
			// The timer runs on Main.Instance, not on this item. Disabling or recycling the item
			// does not stop it, so it must be stopped here.
			StopUpdateCoroutine();
		}

		private void InitFinishedSeason(TourneySeasonsHistoryResponse.Types.TourneyWithLeaders finishedSeason,
			System.Action<int> showSeasonTopCallback)
		{
			// Stops any countdown left from earlier current-state data, so it can no longer
			// overwrite the timer text on this reused item.
			StopUpdateCoroutine();

			_seasonCaptionPanel.SeasonCaptionPanelText.text =
				Localization.Get("LID.TourneyDialog.SeasonPage.Season$1", finishedSeason.SeasonNumber);
			_seasonCaptionPanel.GameObject.SetActive(true);

			_seasonStatePanel.GameObject.SetActive(false);
			_seasonStatePanel.Background.SetActive(false);

			// Wraps the season's Top3 so that places 1 to 3 can be looked up by number below.
			var wrapper = new SeasonLeadersRecord(new TourneySeasonLeadersWrapper(finishedSeason.Top3));

			InitLeaderPanel(_finishedSeasonPanel.First, wrapper, 1);
			InitLeaderPanel(_finishedSeasonPanel.Second, wrapper, 2);
			InitLeaderPanel(_finishedSeasonPanel.Third, wrapper, 3);

			_finishedSeasonPanel.GameObject.SetActive(true);
			_showSeasonTopCallback = showSeasonTopCallback;
			_seasonNumber = finishedSeason.SeasonNumber;
		}

		private void InitLeaderPanel(TourneyFinishedSeasonLeaderPanel panel, SeasonLeadersRecord record, int place)
		{
			// If the record has no leader for a place, that place's panel is hidden instead of
			// showing stale data.
			var leader = record.GetLeaderForPlace(place);
			if (leader == null)
			{
				panel.Hide();
				return;
			}

			panel.Init(leader);
			panel.Show();
		}

		private void InitCurrentSeasonState(System.Action<int> showSeasonTopCallback)
		{
			// Re-initialising stops the old countdown first, so two timers never write to the same
			// text.
			StopUpdateCoroutine();

			var currentSeasonState = Main.Instance.Session.TourneyManager.CurrentSeasonState;
			if (currentSeasonState.HasActiveSeason())
			{
				// With an active season, the number shown, and later passed on click, comes from
				// the manager's current state.
				_seasonNumber = currentSeasonState.ActiveOrFinishedSeasonNumber;
				_seasonCaptionPanel.SeasonCaptionPanelText.text =
					Localization.Get("LID.TourneyDialog.SeasonPage.Season$1", _seasonNumber);
				_seasonCaptionPanel.GameObject.SetActive(true);

				_seasonStatePanel.Caption.text = Localization.Get("LID.TourneyDialog.SeasonPage.LeftSeasonTime");
				_seasonStatePanel.ClickInfoGameObject.SetActive(true);
				_seasonStatePanel.ClickButton.enabled = true;
				// The field must be set before StartCoroutine runs the first step. Otherwise the
				// loop condition in UpdateTimer would be false at once and the timer would never
				// update.
				_coroutine = UpdateTimer(GetTimeToCurrentSeasonEnd);
			}
			else
			{
				// With no active season there is no season number, the caption is hidden, the
				// click button is disabled, and the countdown targets the next season instead.
				_seasonNumber = 0;
				_seasonCaptionPanel.GameObject.SetActive(false);

				_seasonStatePanel.Caption.text = Localization.Get("LID.TourneyDialog.SeasonPage.TimeToNextSeason");
				_seasonStatePanel.ClickInfoGameObject.SetActive(false);
				_seasonStatePanel.ClickButton.enabled = false;
				_coroutine = UpdateTimer(GetTimeTillNextSeason);
			}

			// Runs on Main.Instance, so it keeps running while this item is inactive, until
			// StopUpdateCoroutine is called.
			Main.Instance.StartCoroutine(_coroutine);

			_finishedSeasonPanel.GameObject.SetActive(false);
			_seasonStatePanel.GameObject.SetActive(true);
			_seasonStatePanel.Background.SetActive(true);

			_showSeasonTopCallback = showSeasonTopCallback;
		}

		private IEnumerator UpdateTimer(System.Func<int> getLeftTimeFunction)
		{
            // StopUpdateCoroutine both stops the enumerator and clears the field, and clearing the
            // field also ends this loop.
            while (_coroutine != null)
			{
				var leftTime = getLeftTimeFunction();
				// The getters return -1 when their time is unknown, so any value of 0 or less
				// shows the wait text instead of a time.
				if (leftTime > 0)
				{
					_seasonStatePanel.Timer.text = DateUtils.FormatSeconds(leftTime, 2);
				}
				else
				{
					_seasonStatePanel.Timer.text = Localization.Get("LID.TourneyDialog.SeasonPage.Wait");
				}
                // Uses real time, so the half-second refresh ignores Time.timeScale.
                yield return new WaitForSecondsRealtime(0.5f);
			}
		}

		private static int GetTimeToCurrentSeasonEnd()
		{
			var currentSeasonState = Main.Instance.Session.TourneyManager.CurrentSeasonState;
			return !currentSeasonState.HasActiveSeason() ? -1 : currentSeasonState.TimeToCurrentSeasonEnd;
		}

		private static int GetTimeTillNextSeason()
		{
			var currentSeasonState = Main.Instance.Session.TourneyManager.CurrentSeasonState;
			return !currentSeasonState.HasTimeToNextSeason() ? -1 : currentSeasonState.TimeToNextSeason;
        }

		/// <summary>
		/// Does nothing if no timer is running, so it can be called on every re-init and teardown.
		/// </summary>
		private void StopUpdateCoroutine()
		{
            if (_coroutine != null)
		    {
				Main.Instance.StopCoroutine(_coroutine);
				_coroutine = null;
			}
		}

        protected void OnDestroy()
		{
			StopUpdateCoroutine();
		}

		[System.Serializable]
        private struct CurrentSeasonStatePanel
		{
            public GameObject Background;
			public GameObject GameObject;
			public Text Caption;
			public Text Timer;
            public GameObject ClickInfoGameObject;
            public Button ClickButton;
		}

		[System.Serializable]
        private struct FinishedSeasonPanel
		{
			public GameObject GameObject;
			public TourneyFinishedSeasonLeaderPanel First;
			public TourneyFinishedSeasonLeaderPanel Second;
			public TourneyFinishedSeasonLeaderPanel Third;
		}

		[System.Serializable]
        private struct SeasonCaptionPanel
		{
			public GameObject GameObject;
			public Text SeasonCaptionPanelText;
		}

		public void OnClick()
		{
			// Passes the season stored by the last Init: the finished season's number, the active
			// season's number, or 0.
			if (_showSeasonTopCallback != null)
			{
                _showSeasonTopCallback(_seasonNumber);
			}
		}
	}

	public class TourneySeasonsCarousel : BaseCarousel<TourneySeasonCarouselData, TourneySeasonCarouselItem>
	{
		public override void Init(System.Collections.Generic.IList<TourneySeasonCarouselData> data,
			TourneySeasonCarouselData scrollToThisElement = null)
		{
			base.Init(data, scrollToThisElement);

			// When no element is given to scroll to, the list is moved to vertical normalized
			// position 0, its bottom end.
			if (scrollToThisElement == null)
			{
				_scroll.verticalNormalizedPosition = 0;
			}
		}
	}

	public class TourneySeasonTopCarouselItem : CarouselItem<TourneySeasonTopCarouselItem.ItemData>
	{
		/// <summary>
		/// A row is a leader, a reward range, or a blank spacer. Leader and Reward are both null
		/// only for CreateForSpacing.
		/// </summary>
		public class ItemData
		{
			public readonly SeasonLeadersRecord.Leader Leader;
			public readonly TourneySeasonReward Reward;

			private ItemData()
			{}

			public ItemData(SeasonLeadersRecord.Leader leader)
			{
				Leader = leader;
			}

			public ItemData(TourneySeasonReward reward)
			{
				Reward = reward;
			}

			public static ItemData CreateForSpacing()
			{
				return new ItemData();
			}
		}

		[SerializeField] private TourneySeasonTopPlayerPanel _playerPanelPrefab;
		[SerializeField] private TourneySeasonTopRewardsPanel _rewardsPanelPrefab;
		[SerializeField] private LayoutElement _layoutElement;
        /// <summary>
        /// Preferred height used when the row is a spacer.
        /// </summary>
        [SerializeField] private float _layoutHeightAsSpacing;

		public override ItemData Data { get; protected set; }

		private TourneySeasonTopPlayerPanel _playerPanel;
		private TourneySeasonTopRewardsPanel _rewardsPanel;
		private float _defaultLayoutSpacing;

		protected void Awake()
		{
			// Saves the prefab's preferred height, so a row reused after being a spacer can go
			// back to normal height.
			_defaultLayoutSpacing = _layoutElement.preferredHeight;
		}

		public override void Init(ItemData data)
		{
			Data = data;
            // Leader is checked before Reward, so a leader row always shows the player panel.
            if (data.Leader != null)
			{
                HideRewards();
                ShowLeader();
				_layoutElement.preferredHeight = _defaultLayoutSpacing;
            } 
			else if (data.Reward != null)
			{
                HideLeaders();
                ShowRewards();
                _layoutElement.preferredHeight = _defaultLayoutSpacing;
            }
			else
			{
                // For a spacer, both panels are hidden and the row takes the spacing height.
                Clear();
				_layoutElement.preferredHeight = _layoutHeightAsSpacing;
            }
		}

		public override void Clear()
		{
            HideLeaders();
            HideRewards();
        }

		private void ShowLeader()
		{
            // The panel is created on first use under this row and kept for reuse, so refilling
            // the row never instantiates it again.
            if (_playerPanel == null)
			{
				_playerPanel = Object.Instantiate(_playerPanelPrefab, transform, false);
			}
            _playerPanel.Show(Data.Leader);
		}

		private void HideLeaders()
		{
            if (_playerPanel != null)
			{
                _playerPanel.Hide();
			}
		}

		private void ShowRewards()
		{
            if (_rewardsPanel == null)
			{
				_rewardsPanel = Object.Instantiate(_rewardsPanelPrefab, transform, false);
				// The reward panel is stretched to fill the row; the player panel keeps its prefab
				// layout.
				Sh.UI.UIUtils.SetAnchorsToFullRect(_rewardsPanel.GetComponent<RectTransform>());
			}
            _rewardsPanel.Show(Data.Reward);
		}

		private void HideRewards()
		{
            if (_rewardsPanel != null)
			{
                _rewardsPanel.Hide();
			}
		}
	}

	public class TourneySeasonTopCarousel: BaseCarousel<TourneySeasonTopCarouselItem.ItemData, TourneySeasonTopCarouselItem>
	{

	}
}
