/*
 * Looks up reusable reward packs by id in a keyed collection read from the data stream.
 */
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh
{
    public class DataHelperRewardPacks : IDataHelperElement
    {
        private readonly IMessagesDictionary<ReusableRewardPack> _rewardPacks;

        public DataHelperRewardPacks()
        {
            _rewardPacks =
                MessagesReaderFactory.CreateForRepeatedWithId(ReusableRewardPack.DefaultInstance,
                    306u);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _rewardPacks.SetDataReader(reader);
        }

        public void Clear()
        {
            _rewardPacks.Clear();
        }

        public ReusableRewardPack GetRewardPack(int rewardPackId)
        {
            ReusableRewardPack rewardPack;
            // On a miss the error is logged and ReusableRewardPack.DefaultInstance is returned, so
            // this branch never yields null and callers can read fields without a check.
            if (!_rewardPacks.TryGetValue(rewardPackId, out rewardPack))
            {
                Logger.ErrorFormat("Cant find rewardPack {0}", rewardPackId);
                return ReusableRewardPack.DefaultInstance;
            }

            return rewardPack;
        }
    }
}
