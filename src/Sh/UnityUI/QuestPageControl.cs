/*
 * Builds the tabs of the quest dialog and routes tab clicks to the QuestDialog on the same
 * GameObject. Start always creates the chapter tab, adds a daily tab only if daily quests are
 * available and a news tab only if wall posts exist, and registers each tab in two maps: click
 * handlers keyed by tab and reward counters keyed by page type. It then opens one tab by priority
 * and fills in the counters. UpdateCounters can be called later to refresh them and only touches
 * the daily and news counters whose tabs exist.
 */
namespace Sh.UnityUI
{
	using System;
	using System.Collections.Generic;
	using Sh.Quests;
	using Sh.UnityUI.Screens;
	using UnityEngine;
	using UnityEngine.UI;

	public class QuestPageControl : PageControl
	{
		[SerializeField, Header("Tabs")]
		private QuestPageControlTab _tabPrefab;

		[SerializeField]
		private Sprite _chapterTabIcon;

		[SerializeField]
		private Sprite _dailyTabIcon;

		[SerializeField]
		private Sprite _newsTabIcon;

		/// <summary>
		/// Filled only in Start; OnTabPressed indexes it directly, so a tab must be registered here
		/// before it can be pressed.
		/// </summary>
		private readonly Dictionary<PageControlTab, Action> _tabHandlers = new Dictionary<PageControlTab, Action>();

		private readonly Dictionary<QuestPageType, MainScreenCounter> _tabCounters = new Dictionary<QuestPageType, MainScreenCounter>();

		private QuestDialog _dialog;

		public QuestPageType GetCurrentPageType()
		{
			return (QuestPageType)this.activeTab.GetIdentifierData();
		}

		protected void Start()
		{
			// The dialog must sit on this same GameObject, because every click handler forwards to
			// it.
			this._dialog = this.gameObject.GetComponent<QuestDialog>();
			var chapterTab = this.AddTab<QuestPageControlTab>(1, this._chapterTabIcon, this._tabPrefab);
			chapterTab.SetIdentifierData(QuestPageType.ChapterQuestPage);
			chapterTab.SetText(Localization.Get("LID.Quest.Page.Chapter"));
			this._tabHandlers.Add(chapterTab, this.OnClickChapterQuests);
			this._tabCounters.Add(QuestPageType.ChapterQuestPage, chapterTab.gameObject.GetComponentInChildren<MainScreenCounter>());

			var questsManager = Game.Instance.Location.Quests;

			bool hasDailyQuests = questsManager.DailyQuests.IsAvailable();
			QuestPageControlTab dailyTab = null;
			if (hasDailyQuests)
			{
				dailyTab = this.AddTab<QuestPageControlTab>(0, this._dailyTabIcon, this._tabPrefab);
				dailyTab.SetIdentifierData(QuestPageType.DailyQuestPage);
				dailyTab.SetText(Localization.Get("LID.Quest.Page.Daily"));
				this._tabHandlers.Add(dailyTab, this.OnClickDailyQuests);
				this._tabCounters.Add(QuestPageType.DailyQuestPage, dailyTab.gameObject.GetComponentInChildren<MainScreenCounter>());
			}

			QuestPageControlTab newsTab = null;
			if (FakeSocialNetworkState.GetWallposts().Count > 0)
			{
				newsTab = this.AddTab<QuestPageControlTab>(2, this._newsTabIcon, this._tabPrefab);
				newsTab.SetIdentifierData(QuestPageType.NewsFeedPage);
				newsTab.SetText(Localization.Get("LID.Quest.Page.NewsFeed"));
				this._tabHandlers.Add(newsTab, this.OnClickNewsFeed);
				this._tabCounters.Add(QuestPageType.NewsFeedPage, newsTab.gameObject.GetComponentInChildren<MainScreenCounter>());
			}

			bool hasChapterQuestReward = questsManager.ChapterQuests.GetCountQuestsWithAvailableReward() > 0;
			bool hasDailyQuestReward = questsManager.DailyQuests.GetCountQuestsWithAvailableReward() > 0;
			bool hasNewWallposts = FakeSocialNetworkState.GetNewWallpostsCount() > 0;

			// Pending rewards win over plain content: chapter rewards first, then daily rewards,
			// then unread wall posts, then a running chapter, then daily quests, with the chapter
			// tab as the last fallback. For example, no chapter reward but one daily reward opens
			// the daily tab.
			if (hasChapterQuestReward)
			{
				this.OnTabPressed(chapterTab);
			}
			else if (hasDailyQuests && hasDailyQuestReward)
			{
				this.OnTabPressed(dailyTab);
			}
			else if (hasNewWallposts)
			{
				this.OnTabPressed(newsTab);
			}
			else if (questsManager.ChapterQuests.CurrentChapter != null)
			{
				this.OnTabPressed(chapterTab);
			}
			else if (hasDailyQuests)
			{
				this.OnTabPressed(dailyTab);
			}
			else
			{
				this.OnTabPressed(chapterTab);
			}

			this.UpdateCounters();
		}

		protected override void OnTabPressed(PageControlTab tab)
		{
			// Only quest tabs have registered handlers, so any other tab type is ignored entirely,
			// including the base class handling.
			var tabWithHandler = tab as QuestPageControlTab;
			if (tabWithHandler == null)
			{
				return;
			}

			base.OnTabPressed(tab);
			this._tabHandlers[tab].Invoke();
		}

		private void OnClickChapterQuests()
		{
		    this._dialog.OnSelectChapterQuests();
		}

		private void OnClickDailyQuests()
		{
		    this._dialog.OnSelectDailyQuests();
		}

		private void OnClickNewsFeed()
		{
		    this._dialog.OnSelectFakeSocial();
		}

		public void UpdateCounters()
		{
			var questsManager = Game.Instance.Location.Quests;
			// Start always adds the chapter counter, so it is indexed without a check.
			this._tabCounters[QuestPageType.ChapterQuestPage].SetCount(questsManager.ChapterQuests.GetCountQuestsWithAvailableReward());
			// Daily availability is read again here; if it became available after Start, the daily
			// counter key was never added, so the key is checked before indexing.
			if (questsManager.DailyQuests.IsAvailable() && this._tabCounters.ContainsKey(QuestPageType.DailyQuestPage))
			{
				this._tabCounters[QuestPageType.DailyQuestPage].SetCount(Game.Instance.Location.Quests.DailyQuests.GetCountQuestsWithAvailableReward());
			}
			else
			{
				// If daily quests are no longer available but their tab was created, its counter
				// is reset to zero rather than left stale.
				MainScreenCounter counter;
				if (this._tabCounters.TryGetValue(QuestPageType.DailyQuestPage, out counter))
				{
					counter.SetCount(0);
				}
			}

			if (this._tabCounters.ContainsKey(QuestPageType.NewsFeedPage))
			{
				this._tabCounters[QuestPageType.NewsFeedPage].SetCount(FakeSocialNetworkState.GetNewWallpostsCount());
			}
		}
	}
}
