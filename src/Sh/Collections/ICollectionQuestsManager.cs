using System;
using Sh.Collections.Data;

namespace Sh.Collections
{
    /// <summary>
    /// The set's group quests: their progress and their rewards.
    /// </summary>
    public interface ICollectionQuestsManager
    {
        event Action<CollectionQuest> QuestStateChanged;

        bool IsQuestsCollected(int questId);

        bool CanCollectRewardForQuest(int questId);

        CollectionQuestProgress GetQuestProgress(int questId);

        void CollectQuestReward(int questId);
    }
}
