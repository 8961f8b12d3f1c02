using System;
using Sh.Collections.Data;

namespace Sh.Collections
{
    /// <summary>
    /// Harvests of the set's collections and of its full (main) reward.
    /// </summary>
    public interface ICollectionsProgressManager
    {
        event Action<CardsCollection> CollectionHarvested;

        event Action FullProgressRewardHarvested;

        bool IsCollectionHarvestedAtLeastOnce(int collectionId);

        bool IsCollectionReadyToHarvest(int collectionId);

        void CollectRewardsForCollection(int collectionId);

        int GetTotalAnyHarvestedCollectionsCount();

        bool IsReadyToCollectFullReward();

        bool IsFullRewardCollected();

        void CollectFullReward();
    }
}
