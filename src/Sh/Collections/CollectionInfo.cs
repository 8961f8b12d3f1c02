/*
 * Records one collection's harvest count and whether its bonus reward was earned. The bonus is
 * earned by harvesting with the collectors pass on, or by buying the pass.
 */
namespace Sh.Collections
{
   public class CollectionInfo
    {
        public int HarvestedCount { get; private set; }
        public bool BonusRewardCollected { get; private set; }

        public CollectionInfo(int harvestedCount, bool bonusRewardCollected)
        {
            HarvestedCount = harvestedCount;
            BonusRewardCollected = bonusRewardCollected;
        }

        public void IncreaseCollectedCount(bool isCollectorsPassEnabled)
        {
            HarvestedCount++;
            // OR-ing means that once the bonus flag is true it stays true; a later harvest without
            // the pass does not clear it.
            BonusRewardCollected |= isCollectorsPassEnabled;
        }

        public void CollectorsPassPurchased()
        {
            BonusRewardCollected = true;
        }
    }
}
