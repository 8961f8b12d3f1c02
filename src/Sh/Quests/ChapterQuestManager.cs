/*
 * Tracks the player's progress through quest chapters: the current chapter, the live quest entries
 * and the rewards for finishing the chapter. A quest's state is not stored; it is worked out from
 * where the live entry of its quest list sits. Claiming a quest moves that entry along its list,
 * and claiming the chapter reward advances to the next chapter and seeds one entry per quest list.
 * Server updates arrive through ProcessChapterQuest. Claims change the entry list inside the
 * location's quest change event lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Audio;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Storage;
using Sh.Tutorial;
using Sh.UnityUI;
using Sh.UnityUI.Inventory;
using Sh.Utils.Log;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.Quests
{
    public class ChapterQuestManager : IQuestManager
    {
        public event Action<QuestEntry> OnQuestProgressChanged;
        public event Action<QuestEntry> OnQuestAdded;

        /// <summary>
        /// Null before a chapter is set or after the last chapter's reward is claimed; most queries
        /// then report quests as finished.
        /// </summary>
        public Chapter CurrentChapter;
        /// <summary>
        /// Live entries, seeded with one per non-empty quest list when a chapter starts; a list
        /// with no entry here counts as fully collected.
        /// </summary>
        public List<QuestEntry> QuestEntryList = new List<QuestEntry>();
        /// <summary>
        /// Rewards for finishing the current chapter, replaced as a whole by
        /// OnChapterRewardsChanged and emptied when the chapter advances.
        /// </summary>
        private readonly List<Reward> _currentChapterRewards = new List<Reward>();

        public Sprite GetChapterRewardSprite()
        {
            Chest chest = GetChapterReward();
            return chest == null ? null : chest.GetIcon();
        }

        /// <summary>
        /// Returns the chest from the first chest-type reward and ignores any further chests; null
        /// when there is none.
        /// </summary>
        public Chest GetChapterReward()
        {
            foreach (Reward reward in _currentChapterRewards)
            {
                if (reward.Type != Reward.Types.Type.CHEST_REWARD)
                {
                    continue;
                }
                return DataHelper.Chests.GetChest(reward.GetExtension(ChestReward.Ext).ChestId);
            }
            return null;
        }

        /// <summary>
        /// Fraction of the chapter's quests already collected, e.g. 3 of 12 gives 0.25; a null
        /// chapter reads as complete. The next variant adds one, so 4 of 12 gives about 0.333, the
        /// bar after the next claim.
        /// </summary>
        public float GetNormalizedChapterProgress(Chapter chapter)
        {
            return chapter == null ? 1 : 1f * GetCompletedQuestCount(chapter) / GetTotalQuestCount(chapter);
        }

        public float GetNextNormalizedChapterProgress(Chapter chapter)
        {
            return chapter == null ? 1 : 1f * (GetCompletedQuestCount(chapter) + 1) / GetTotalQuestCount(chapter);
        }

        public int GetTotalQuestCount(Chapter chapter)
        {
            // Counts every quest id in every list of the chapter, treating empty lists as zero.
            return GetSumInQuestList(chapter, questList => !questList.QuestsNullOrEmpty ? questList.QuestsList.Count : 0);
        }

        public int GetCompletedQuestCount(Chapter chapter)
        {
            return GetCountChapterQuestWithState(chapter, RewardCollectState.Collected);
        }

        public override int GetCountQuestsWithAvailableReward()
        {
            if (CurrentChapter == null)
            {
                return 0;
            }
            // Once every quest is collected, the pending chapter reward counts as one available
            // reward; otherwise this is the count of quests whose reward is ready.
            return GetTotalQuestCount(CurrentChapter) == GetCompletedQuestCount(CurrentChapter) ?
                1 :
                GetCountChapterQuestWithState(CurrentChapter, RewardCollectState.Available);
        }

        public override int GetLimit(IQuestInfo questInfo)
        {
            QuestEntry entry = QuestEntryList.FirstOrDefault(element => element.Id == questInfo.GetQuest().Id);
            return entry == null ? questInfo.GetQuest().Task.Limit : entry.Limit;
        }

        public override int GetProgress(IQuestInfo questInfo)
        {
            // Quests of earlier chapters report full progress and later chapters zero; in the
            // current chapter the live entry supplies progress, and a quest without an entry
            // reports its limit.
            if (CurrentChapter == null || questInfo.GetChapter().Id < CurrentChapter.Id)
            {
                return questInfo.GetQuest().Task.Limit;
            }
            if (CurrentChapter.Id == questInfo.GetChapter().Id)
            {
                return  !QuestEntryList.Any(x => x.Id == questInfo.GetQuest().Id) ?
                    questInfo.GetQuest().Task.Limit :
                    QuestEntryList.Find(x => x.Id == questInfo.GetQuest().Id).Progress;
            }
            return 0;
        }

        public override RewardCollectState GetRewardCollectState(IQuestInfo questInfo)
        {
            if (CurrentChapter == null)
            {
                return RewardCollectState.Collected;
            }
            // Only the live entry of a quest's list decides: a matching id gives Available or
            // InProgress by its Completed flag, an entry further along the same list means this
            // quest is collected, and an earlier one means it is still ahead. Example: list
            // [10,11,12] with live entry 11 makes 10 Collected and 12 InProgress. No entry for the
            // list means the list is finished.
            foreach (QuestEntry element in QuestEntryList)
            {
                if (element.Id == questInfo.GetQuest().Id)
                {
                    return element.Completed ? RewardCollectState.Available : RewardCollectState.InProgress;
                }
                ChapterQuestInfo chapterQuestInfo = ChapterQuestInfo.CreateWithQuestEntry(element);
                if (chapterQuestInfo.GetOwnerQuestList().Equals(questInfo.GetOwnerQuestList()))
                {
                    return chapterQuestInfo.GetIndexInOwnerQuestList() >= questInfo.GetIndexInOwnerQuestList()
                        ? RewardCollectState.Collected
                        : RewardCollectState.InProgress;
                }
            }
            return RewardCollectState.Collected;
        }

        public void OnChapterRewardsChanged(int chapterId, IList<Reward> rewards)
        {
            // Rewards for any chapter other than the current one are logged and dropped, so they
            // must arrive after CurrentChapter points at that chapter.
            if (CurrentChapter == null || CurrentChapter.Id != chapterId)
            {
                Logger.ErrorFormat("wrong chapterId {0}", chapterId);
                return;
            }
            _currentChapterRewards.Clear();
            _currentChapterRewards.AddRange(rewards);
        }

        public override void ClaimReward(IQuestInfo questInfo)
        {
            if (GetRewardCollectState(questInfo) != RewardCollectState.Available)
            {
                return;
            }
            // The change event is locked while the entry list changes and then fired explicitly
            // before unlocking.
            Game.Instance.Location.Quests.ChangedEvent.Lock();
            // First always finds a match here, because Available is returned only for a quest that
            // has a live entry.
            ClaimQuestReward(QuestEntryList.First(x => x.Id == questInfo.GetQuest().Id));
            Game.Instance.Location.Quests.ChangedEvent.Call();
            Game.Instance.Location.Quests.ChangedEvent.Unlock();
        }

        public void ClaimChapterReward()
        {
            // Requires CurrentChapter to be set, since its Id is read without a check.
            Game.Instance.Location.Quests.ChangedEvent.Lock();

            // The chest is read before the reward list is cleared below, because it is still
            // needed afterwards to open it.
            Chest chest = GetChapterReward();
            QuestCommand.ClaimChapterReward(CurrentChapter.Id);
            RewardsManager.GiveWithoutCheck(_currentChapterRewards);
            // When this was the last chapter, the next chapter is null and the entry list stays
            // empty.
            CurrentChapter = GetNextChapter(CurrentChapter.Id);
            _currentChapterRewards.Clear();
            QuestEntryList.Clear();
            if (CurrentChapter != null)
            {
                // Seeds each non-empty list with its first quest at zero progress; a list whose
                // first quest id is unknown gets no entry and so reads as collected.
                foreach (Chapter.Types.QuestList questsList in CurrentChapter.QuestListsList)
                {
                    if (questsList.QuestsNullOrEmpty)
                    {
                        continue;
                    }
                    Quest firstQuest = DataHelper.Quests.GetQuest(questsList.QuestsList[0]);
                    if (firstQuest == null)
                    {
                        continue;
                    }
                    QuestEntryList.Add(new QuestEntry(firstQuest.Id, 0, firstQuest.Task.Limit, null, firstQuest.RewardsList));
                }
            }

            Game.Instance.Location.Quests.ChangedEvent.Call();
            Game.Instance.Location.Quests.ChangedEvent.Unlock();

            if (chest != null)
            {
                // The chest is opened only if a matching item is in storage, and the tutorial is
                // paused until the open-chest dialog closes.
                StoredChest storedChest = Game.Instance.Location.Storage.Chests.FirstOrDefault(element => element.GetItemId() == chest.Id);
                if (storedChest != null)
                {
                    OpenChestCommand.Send(storedChest);
                    Main.Instance.GuiManager.OnHideDialog += OnHideDialog;
                    ScheduledTutorialEntity.Pause();
                }
                // The end-of-chapter steps are scheduled whenever the chapter reward held a chest,
                // whether or not it was found in storage.
                TryScheduleEndChapterSubtutorial();
            }
        }

        private void OnHideDialog(BaseDialog dialog)
        {
            // The handler stays subscribed through other dialogs and removes itself only when an
            // open-chest dialog hides, then resumes the tutorial paused in ClaimChapterReward.
            if (!(dialog is OpenChestDialog))
            {
                return;
            }
            Main.Instance.GuiManager.OnHideDialog -= OnHideDialog;
            ScheduledTutorialEntity.Resume();
        }

        private void TryScheduleEndChapterSubtutorial()
        {
            // Runs after CurrentChapter has advanced, so the finished chapter is the previous one,
            // or the last chapter when there is no next. Example: with chapters A, B, C, finishing
            // B makes C current and picks B; finishing C leaves null and picks C.
            Chapter chapter = CurrentChapter == null
                ? GetLastChapter()
                : GetPrevChapter(CurrentChapter.Id);
            if (chapter == null || chapter.StopStepsNullOrEmpty)
            {
                return;
            }
            Main.Instance.Session.Tutorial.ScheduleSubtutorial(chapter.StopStepsList);
        }

        private void ClaimQuestReward(QuestEntry questEntry)
        {
            int index = QuestEntryList.IndexOf(questEntry);
            // An entry no longer in the list is ignored, so nothing is granted for it.
            if (index == -1)
            {
                return;
            }
            RewardsManager.GiveWithoutCheck(questEntry.RewardsList);
            Main.Instance.Audio.PlaySound(SoundIds.HC_Get_QuestReward);
            QuestCommand.ClaimChapterQuestReward(questEntry.Id);
            ChapterQuestInfo chapterQuestInfo = ChapterQuestInfo.CreateWithQuestEntry(questEntry);
            // The entry is replaced in place by the next quest of the same list; claiming the last
            // quest removes the entry, which marks the whole list collected. Example: with list
            // [10,11,12], claiming 11 at index 1 moves the entry to 12, and claiming 12 removes
            // it.
            if (chapterQuestInfo.GetIndexInOwnerQuestList() < chapterQuestInfo.GetOwnerQuestList().Count - 1)
            {
                Quest next = DataHelper.Quests.GetQuest(chapterQuestInfo.GetOwnerQuestList()[chapterQuestInfo.GetIndexInOwnerQuestList() + 1]);
                QuestEntryList[index] = new QuestEntry(next.Id, 0, next.Task.Limit, false, next.RewardsList);
            }
            else
            {
                QuestEntryList.RemoveAt(index);
            }
        }

        public override bool IsRewardClaimed(IQuestInfo questInfo)
        {
            return GetRewardCollectState(questInfo) == RewardCollectState.Collected;
        }

        public Chapter GetCurrentChapter()
        {
            return CurrentChapter ?? GetLastChapter();
        }

        private static Chapter GetLastChapter()
        {
            return DataHelper.Quests.GetAllChapters().LastOrDefault();
        }

        public Chapter GetPrevChapter(int id)
        {
            IList<Chapter> chapters = DataHelper.Quests.GetAllChapters();
            // Scans for the chapter and returns the one before it; the first chapter or an unknown
            // id yields null.
            for (int index = chapters.Count - 1; index >= 0; index--)
            {
                if (chapters[index].Id == id && index != 0)
                {
                    return chapters[index - 1];
                }
            }
            return null;
        }

        private static Chapter GetNextChapter(int id)
        {
            IList<Chapter> chapters = DataHelper.Quests.GetAllChapters();
            // Returns the chapter after the given one; the last chapter or an unknown id yields
            // null, which ends the chapter sequence.
            for (int index = 0; index < chapters.Count; index++)
            {
                if (chapters[index].Id == id && index < chapters.Count - 1)
                {
                    return chapters[index + 1];
                }
            }
            return null;
        }

        public override IList<Reward> GetRewardList(IQuestInfo questInfo)
        {
            QuestEntry questEntry = QuestEntryList.FirstOrDefault(x => x.Id == questInfo.GetQuest().Id);
            // A live entry's rewards take precedence over the quest definition's.
            return questEntry == null ? questInfo.GetQuest().RewardsList : questEntry.RewardsList;
        }

        public override IList<Reward> GetAdditionalRewardList(IQuestInfo questInfo)
        {
            return null;
        }

        public IList<IQuestInfo> GetSortedQuestInfoList(bool checkRewardCollectState)
        {
            List<IQuestInfo> result = new List<IQuestInfo>();
            // Only quests with live entries are listed, read through Game.Instance's chapter quest
            // manager rather than this instance's field.
            foreach (QuestEntry element in Game.Instance.Location.Quests.ChapterQuests.QuestEntryList)
            {
                result.Add(ChapterQuestInfo.CreateWithQuestEntry(element));
            }

            if (checkRewardCollectState)
            {
                result.Sort(QuestsManager.QuestInfoComparatorWithCollectRewardState);
            }
            else
            {
                result.Sort(QuestsManager.QuestInfoComparator);
            }
            return result;
        }

        public override int EqualsCollectRewardStateComparator(IQuestInfo left, IQuestInfo right)
        {
            // Orders quests by the first quest id of their list, so quests from the same list
            // compare equal; when the left quest's list is empty, the two quests' own ids are
            // compared instead.
            if (left.GetOwnerQuestList().Count == 0)
            {
                return Math.Sign(left.GetQuest().Id - right.GetQuest().Id);
            }
            return Math.Sign(left.GetOwnerQuestList()[0] - right.GetOwnerQuestList()[0]);
        }

        private static int GetSumInQuestList(Chapter chapter, Func<Chapter.Types.QuestList, int> questListSelector)
        {
            return chapter == null ? 0 : chapter.QuestListsList.Sum(questListSelector);
        }

        private static int GetCountInChapterQuestByid(Chapter chapter, Func<int, bool> questIdSelector)
        {
            // Counts the quest ids across all lists of the chapter that satisfy the predicate.
            return chapter == null ? 0 : chapter.QuestListsList.Sum(questList => questList.QuestsList.Count(questIdSelector));
        }

        private int GetCountChapterQuestWithState(Chapter chapter, RewardCollectState rewardCollectState)
        {
            // Builds a quest info for each quest id and asks GetRewardCollectState, so the cost
            // grows with the number of quests times the number of live entries.
            return chapter == null ? 0 : GetCountInChapterQuestByid(chapter, questId => GetRewardCollectState(
                ChapterQuestInfo.Create(chapter, DataHelper.Quests.GetQuest(questId))) == rewardCollectState);
        }

        public void ProcessChapterQuest(QuestEntry questEntry)
        {
            // Upserts by quest id: an existing entry is replaced in place and reported as
            // progress, and a new id is appended and reported as added.
            if (QuestEntryList.Any(x => x.Id == questEntry.Id))
            {
                int index = QuestEntryList.FindIndex(x => x.Id == questEntry.Id);
                QuestEntryList[index] = questEntry;
                DispatchQuestProgressChanged(questEntry);
                return;
            }

            QuestEntryList.Add(questEntry);
            DispatchQuestAdded(questEntry);
        }

        private void DispatchQuestProgressChanged(QuestEntry quest)
        {
            // Invoking an event with no subscribers would throw, so it is checked for null first.
            if (OnQuestProgressChanged != null)
            {
                OnQuestProgressChanged.Invoke(quest);
            }
        }

        private void DispatchQuestAdded(QuestEntry quest)
        {
            if (OnQuestAdded != null)
            {
                OnQuestAdded.Invoke(quest);
            }
        }
    }
}
