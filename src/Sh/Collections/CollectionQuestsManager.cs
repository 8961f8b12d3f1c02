/*
 * Tracks which collection quests have had their reward claimed, and derives quest progress on
 * demand from harvest state held by the progress manager. A quest's progress is the number of
 * harvested collections in the groups it contains, capped at its maximum, so only the claimed flag
 * is stored per quest. Load replaces the claimed flags from server state. HarvestCollection only
 * raises QuestStateChanged for quests whose progress may have moved. CollectQuestReward optionally
 * confirms, marks the quest claimed, sends the command and opens its chest.
 */
using System;
using System.Collections.Generic;
using Sh.Collections.Data;
using Sh.Checkers;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.Utils.Log;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.Collections
{
    public class CollectionQuestsManager : ICollectionQuestsManager
    {
        public event Action<CollectionQuest> QuestStateChanged;

        private readonly CollectionSet _data;
        /// <summary>
        /// Maps quest id to its claimed flag. Only true values are stored here, and an unknown id
        /// counts as not claimed.
        /// </summary>
        private readonly Dictionary<int, bool> _questIdToCollected;

        private readonly ICollectionsProgressManager _progressManager;

        public CollectionQuestsManager(CollectionSet data, ICollectionsProgressManager progressManager)
        {
            _questIdToCollected = new Dictionary<int, bool>();
            _progressManager = progressManager;

            _data = data;
        }

        public bool IsQuestsCollected(int questId)
        {
            var result = false;
            return _questIdToCollected.TryGetValue(questId, out result) ? result : false;
        }

        public bool CanCollectRewardForQuest(int questId)
        {
            if (IsQuestsCollected(questId))
            {
                return false;
            }

            var progress = GetQuestProgress(questId);
            // A quest is claimable when unclaimed and its progress has reached the max; since
            // progress is capped at the max, that means equality.
            return progress.Current >= progress.Max;
        }

        public CollectionQuestProgress GetQuestProgress(int questId)
        {
            var quest = _data.GetQuest(questId);
            if (quest == null)
            {
                // An unknown quest reports 0 of 1, which keeps CanCollectRewardForQuest false and
                // avoids a zero maximum.
                return new CollectionQuestProgress(0, 1);
            }

            var countOfValidCollections = 0;

            for (int i = 0; i < _data.GetCollectionGroups().Count; i++)
            {
                var group = _data.GetCollectionGroups()[i];
                if (!quest.ContainsGroup(group.Id))
                {
                    continue;
                }

                for (int j = 0; j < group.GetCollections().Count; j++)
                {
                    var collection = group.GetCollections()[j];
                    if (!_progressManager.IsCollectionHarvestedAtLeastOnce(collection.Id))
                    {
                        continue;
                    }

                    // Each collection counts once, however many times it was harvested.
                    countOfValidCollections++;
                }
            }

            var totalProgress = quest.GetMaximumProgress();
            // Example: a quest with maximum 5 whose groups hold 7 collections harvested at least
            // once reports 5 of 5.
            return new CollectionQuestProgress(Mathf.Min(totalProgress, countOfValidCollections), totalProgress);
        }

        public void Load(CollectionsEntry state)
        {
            _questIdToCollected.Clear();

            foreach (var id in state.HarvestedGroupsRewardsList)
            {
                _questIdToCollected[id] = true;
            }

            // Raises QuestStateChanged only for quests claimed in the loaded state; quests whose
            // flag this load cleared raise nothing.
            foreach (var pair in _questIdToCollected)
            {
                if (QuestStateChanged != null)
                {
                    QuestStateChanged(_data.GetQuest(pair.Key));
                }
            }
        }

        public void HarvestCollection(CardsCollection collection)
        {
            // Progress is computed on demand, so no state changes here. Listeners of each quest
            // containing the collection's group are told to re-read it.
            var collectionGroupId = _data.GetCollection(collection.Id).Group.Id;
            for (var i = 0; i < _data.GetQuests().Count; i++)
            {
                var quest = _data.GetQuests()[i];
                if (!quest.ContainsGroup(collectionGroupId))
                {
                    continue;
                }

                if (QuestStateChanged != null)
                {
                    QuestStateChanged(quest);
                }
            }
        }

        public void CollectQuestReward(int questId)
        {
            CollectQuestRewardWithOrWithoutConfirm(questId, true);
        }

        private void CollectQuestRewardWithOrWithoutConfirm(int questId, bool withConfirm)
        {
            // This check also runs on re-entry from the confirmation callback, so a quest claimed
            // in the meantime is refused at that point.
            if (!CanCollectRewardForQuest(questId))
            {
                Logger.Error("CollectionQuestsManager.GetQuestReward not available");
                return;
            }

            var quest = _data.GetQuest(questId);

            if (withConfirm)
            {
                var checkerCase = CheckerCaseFactory.CreateForOpenChest(quest.GetChest());

                // When the checker returns false, this method stops. The callback re-runs it with
                // withConfirm false, which skips the check and goes straight to claiming.
                if (!ComplexChecker.CheckAndShowDialog(checkerCase, () =>
                {
                    CollectQuestRewardWithOrWithoutConfirm(questId, false);
                }))
                {
                    return;
                }
            }

            // Marked claimed locally first, so any later call sees the quest as claimed.
            _questIdToCollected[questId] = true;

            CollectionsCommands.SendCollectQuest(questId);
           
            RewardsManager.GiveChestAndOpenImmediately(quest.ChestId, "RewardsForCollectionQuest");

            if (QuestStateChanged != null)
            {
                QuestStateChanged(quest);
            }
        }
    }

    public struct CollectionQuestProgress
    {
        public readonly int Current;
        public readonly int Max;

        public CollectionQuestProgress(int current, int max)
        {
            Current = current;
            Max = max;
        }

        public float GetFloatProgress()
        {
            // Divides in float with the divisor at least 1, then clamps to 0..1. For example, 3 of
            // 4 gives 0.75, and a Max of 0 divides by 1 instead of zero.
            return Mathf.Clamp(Current / Mathf.Max(1, (float) Max), 0, 1);
        }
    }
}
