using System;

namespace Sh.Collections
{
    /// <summary>
    /// The set's collectors pass: whether it is bought, the bonus rewards it gave, and its purchase.
    /// </summary>
    public interface ICollectorsPassManager
    {
        event Action CollectorsPassStateChanged;

        bool IsCollectorsPassEnabled();

        bool IsBonusRewardReceivedForCollection(int collectionId);

        bool IsBonusRewardCollectedForFullReward();

        void EnableFromReward();

        void OpenCollectorPassDialog();
    }
}
