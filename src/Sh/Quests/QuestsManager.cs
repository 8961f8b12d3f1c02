/*
 * Combines chapter and daily quests behind one quest manager. It loads full quest state and change
 * batches from the server and sends each known entry to the chapter manager if the current chapter
 * lists its id, or to the daily manager otherwise. Per-quest queries pick a manager by the info's
 * type. It also schedules tutorial steps for starting, navigating to and claiming quests. It
 * refreshes daily quests when a throne room reaches the grade they need. Init subscribes to the
 * time collection and room events; Clear removes both and empties quest state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Location.QueuedObjectsManagement;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.Screens.MainScreenComponents;
using Sh.Utils.Log;

namespace Sh.Quests
{
	public class QuestsManager : IQuestManager, ITimeDependentBehaviour
	{
		/** Событие вызывается при изменении списка квестов. */
		public LockableVoidEvent ChangedEvent =
				new LockableVoidEvent();
		private readonly QuestNavigationSystem _navigationSystem =
				new QuestNavigationSystem();

		public QuestsManager()
		{
			ChapterQuests = new ChapterQuestManager();
			DailyQuests = new DailyQuestManager();
		}

		public ChapterQuestManager ChapterQuests { get; private set; }
		public DailyQuestManager DailyQuests { get; private set; }

		public void Init()
		{
			Game.Instance.TimedGameObjectsCollection.AddBehaviour(this);
			Game.Instance.Location.Rooms.OnRoomConstructionComplete += OnRoomConstructionComplete;
		}

		public void Clear()
		{
			ChapterQuests.CurrentChapter = null;
			ChapterQuests.QuestEntryList.Clear();
			DailyQuests.Clear();
			Game.Instance.TimedGameObjectsCollection.RemoveBehaviour(this);
			Game.Instance.Location.Rooms.OnRoomConstructionComplete -= OnRoomConstructionComplete;
		}

		private void OnRoomConstructionComplete(Rooms.RoomBase room)
		{
			// Only throne rooms count, and only when construction finishes at exactly the minimum
			// grade for daily quests, not above it.
			if (room == null || room.Room.Type != Settings.Room.Types.Type.THRONE)
			{
				return;
			}

			if (room.Room.Grade == DataHelper.Quests.GetMinThroneRoomGradeForDailyQuests())
			{
				DailyQuests.RefreshQuestState();
			}
		}

		public void OnQuestState(Chapter currentChapter, IList<Reward> chapterRewards, IList<QuestEntry> questEntries,
				QuestPointsChestProgress dailyQuestProgress, int dailyQuestsRefreshTime)
		{
			// This is a full snapshot: both entry lists are emptied before the new entries are
			// processed. The chapter must be set first because routing checks its quest lists.
			ChapterQuests.CurrentChapter = currentChapter;
			ChapterQuests.QuestEntryList.Clear();
			DailyQuests.QuestEntryList.Clear();
			DailyQuests.SetRefreshTime(dailyQuestsRefreshTime);
			DailyQuests.SetProgress(dailyQuestProgress);
			ProcessQuests(questEntries);
			if (currentChapter != null)
			{
				ChapterQuests.OnChapterRewardsChanged(currentChapter.Id, chapterRewards);
			}
		}

		public void OnQuestChanges(IList<QuestEntry> questEntries, IList<int> expiredQuests)
		{
			// Expired ids are removed from the daily list only, and ids that are not found are
			// skipped.
			foreach (var questId in expiredQuests)
			{
				if (DailyQuests.QuestEntryList.Count > 0
						&& DailyQuests.QuestEntryList.Any(item => item.Id == questId))
				{
					var quest = DailyQuests.QuestEntryList
							.Find(item => item.Id == questId);
					if (quest != null)
					{
						DailyQuests.QuestEntryList.Remove(quest);
					}
				}
			}

			// One removal notice covers the whole batch. It is sent even if none of the expired
			// ids was found.
			if (expiredQuests.Count > 0)
			{
				DailyQuests.DispatchQuestRemoved();
			}
			ProcessQuests(questEntries, true);
		}

		private void ProcessQuests(IEnumerable<QuestEntry> questEntries, bool change = false)
		{
			// Lock and Unlock bracket the batch, and Call then fires ChangedEvent once after all
			// entries are processed.
			ChangedEvent.Lock();
			foreach (var questEntry in questEntries)
			{
				var quest = DataHelper.Quests.GetQuest(questEntry.Id);
				if (quest == null)
				{
					Logger.Error($"Quest with id {questEntry.Id} not found!");
					continue;
				}

				ProcessQuest(questEntry);
				// Start steps are scheduled only in a change batch and only for entries with zero
				// progress. The initial snapshot schedules none.
				if (!change || questEntry.Progress != 0)
				{
					continue;
				}
				if (!quest.StartStepsNullOrEmpty)
				{
					Main.Instance.Session.Tutorial.ScheduleSubtutorial(quest.StartStepsList);
				}
			}
			ChangedEvent.Unlock();
			ChangedEvent.Call();
		}

		private void ProcessQuest(QuestEntry questEntry)
		{
			if (IsChapterQuest(questEntry))
			{
				ChapterQuests.ProcessChapterQuest(questEntry);
			}
			else
			{
				DailyQuests.ProcessDailyQuest(questEntry);
			}
		}

		public bool HasQuests()
		{
			return ChapterQuests.QuestEntryList.Count > 0 || DailyQuests.QuestEntryList.Count > 0
					|| DataHelper.Quests.GetAllChapters().Count > 0;
		}

		private bool IsChapterQuest(QuestEntry questEntry)
		{
			// An entry counts as a chapter quest only if some quest list of the current chapter
			// holds its id. With no current chapter, every entry goes to daily quests.
			return ChapterQuests.CurrentChapter != null && ChapterQuests.CurrentChapter.QuestListsList.Any(
					questList => questList.QuestsList.Any(questId => questId == questEntry.Id));
		}

		public bool HasNavigate(IQuestInfo questInfo)
		{
			// A quest with a negative id counts as navigable without a navigation group, as long
			// as its reward is still in progress.
			return questInfo.GetQuest() != null && GetRewardCollectState(questInfo) == RewardCollectState.InProgress
					&& (_navigationSystem.HasNavigation(questInfo) || questInfo.GetQuest().Id < 0);
		}

		public bool IsAdQuest(IQuestInfo questInfo)
		{
			return questInfo.GetQuest() != null
					&& GetRewardCollectState(questInfo) == RewardCollectState.InProgress
					&& DataHelper.Quests.IsAdQuest(questInfo.GetQuest().Id);
		}

		public void Navigate(IQuestInfo questInfo)
		{
			if (!HasNavigate(questInfo))
			{
				Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Quest.Empty.Navigation"));
				return;
			}

			var wrong = _navigationSystem.GetWrongNavigationMessage(questInfo);
			if (!string.IsNullOrEmpty(wrong))
			{
				Main.Instance.GuiManager.ShowMessage(wrong);
				return;
			}

			var group = _navigationSystem.GetNavigation(questInfo);
			if (group == null)
			{
				return;
			}

			// The quest dialog is hidden and the location is put back in its default state before
			// the tutorial group is scheduled.
			Main.Instance.GuiManager.TryPerformActionOnActiveDialog<QuestDialog>(dialog =>
			{
				dialog.Hide(true);
			});
			
			if (!(Game.Instance.Location.GetState() is LocationState.MainStateDefault))
			{
				Game.Instance.Location.SetState(LocationState.MainStateDefault.Instance);
			}

			Main.Instance.Session.Tutorial.ScheduleSubtutorial(group);
		}

		private IQuestManager GetSuitableQuestManager(IQuestInfo questInfo)
		{
			IQuestManager manager;
			// Any info that is not a ChapterQuestInfo is handled as a daily quest.
			if (questInfo is ChapterQuestInfo)
			{
				manager = ChapterQuests;
			}
			else
			{
				manager = DailyQuests;
			}

			return manager;
		}

		public override int GetCountQuestsWithAvailableReward()
		{
			var chapterQuestCount = ChapterQuests.GetCountQuestsWithAvailableReward();
			var dailyQuestCount = DailyQuests.GetCountQuestsWithAvailableReward();
			// The total also counts new wall posts from FakeSocialNetworkState.
			var postsCount = FakeSocialNetworkState.GetNewWallpostsCount();
			return chapterQuestCount + dailyQuestCount + postsCount;
		}

		public override int GetLimit(IQuestInfo questInfo)
		{
			return GetSuitableQuestManager(questInfo).GetLimit(questInfo);
		}

		public override int GetProgress(IQuestInfo questInfo)
		{
			return GetSuitableQuestManager(questInfo).GetProgress(questInfo);
		}

		public override RewardCollectState GetRewardCollectState(IQuestInfo questInfo)
		{
			return GetSuitableQuestManager(questInfo).GetRewardCollectState(questInfo);
		}

		public override IList<Reward> GetRewardList(IQuestInfo questInfo)
		{
			return GetSuitableQuestManager(questInfo).GetRewardList(questInfo);
		}

		public override IList<Reward> GetAdditionalRewardList(IQuestInfo questInfo)
		{
			return GetSuitableQuestManager(questInfo).GetAdditionalRewardList(questInfo);
		}

		public override void ClaimReward(IQuestInfo questInfo)
		{
			GetSuitableQuestManager(questInfo).ClaimReward(questInfo);

			if (questInfo.GetQuest().Id < 0) // Награды за промо и аддитионал не имеют стоп шагов
			{
				return;
			}
			// Stop steps are scheduled only after the routed manager has claimed the reward.
			var quest = DataHelper.Quests.GetQuest(questInfo.GetQuest().Id);
			if (!quest.StopStepsNullOrEmpty)
			{
				Main.Instance.Session.Tutorial.ScheduleSubtutorial(quest.StopStepsList);
			}
		}

		public override bool IsRewardClaimed(IQuestInfo questInfo)
		{
			return GetSuitableQuestManager(questInfo).IsRewardClaimed(questInfo);
		}

		public override int EqualsCollectRewardStateComparator(IQuestInfo left, IQuestInfo right)
		{
			return GetSuitableQuestManager(left).EqualsCollectRewardStateComparator(left, right);
		}

		public static int QuestInfoComparator(IQuestInfo left, IQuestInfo right)
		{
			return Game.Instance.Location.Quests.EqualsCollectRewardStateComparator(left, right);
		}

		public static int QuestInfoComparatorWithCollectRewardState(IQuestInfo left, IQuestInfo right)
		{
			// Collected quests go last and available quests go before in-progress ones. After
			// that, higher SortOrder comes first, so 5 against 3 returns -1. Remaining ties go to
			// the routed manager's comparator.
			var leftState = Game.Instance.Location.Quests.GetRewardCollectState(left);
			var rightState = Game.Instance.Location.Quests.GetRewardCollectState(right);
			if (leftState == RewardCollectState.Collected && rightState != RewardCollectState.Collected)
			{
				return 1;
			}

			if (leftState != RewardCollectState.Collected && rightState == RewardCollectState.Collected)
			{
				return -1;
			}

			if (leftState == RewardCollectState.InProgress && rightState == RewardCollectState.Available)
			{
				return 1;
			}

			if (leftState == RewardCollectState.Available && rightState == RewardCollectState.InProgress)
			{
				return -1;
			}

			if (left.GetQuest().SortOrder != right.GetQuest().SortOrder)
			{
				return -left.GetQuest().SortOrder.CompareTo(right.GetQuest().SortOrder);
			}

			return QuestInfoComparator(left, right);
		}

		public void UpdateGameTime()
		{
			// Each game-time update is passed on to daily quests only.
			DailyQuests.UpdateGameTime();
		}

		public TimeDependentType GetTimeDependentType()
		{
			return TimeDependentType.LocationBehaviour;
		}

		public int GetTimeDependentId() => 23;
	}
}
