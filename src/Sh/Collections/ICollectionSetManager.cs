using Sh.Collections.Counters;
using Sh.Collections.Data;

namespace Sh.Collections
{
    /// <summary>
    /// One collection set of a festival, and the views of its state: cards, progress, collectors
    /// pass, time, quests and notification counters.
    /// </summary>
    public interface ICollectionSetManager
    {
        CollectionSet Data { get; }

        ICollectionsProgressManager GetProgress();

        ICollectionsCardsManager GetCards();

        ICollectorsPassManager GetCollectorsPass();

        ICollectionTimeManager GetTime();

        ICollectionQuestsManager GetQuests();

        ICollectionNotificationCounters GetCounters();

        void OpenCollectorPassDialog();
    }
}
