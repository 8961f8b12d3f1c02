/*
 * Picks a refund warning level from a single refund settings message read from the data stream.
 * Large paying players get one fixed level, and everyone else is matched by exact refund count.
 */
using System.Linq;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh.Data
{
    public class DataHelperRefunds : IDataHelperElement
    {
        private readonly IMessageWrapper<RefundSettings> _rawData;

        public DataHelperRefunds()
        {
            _rawData = MessagesReaderFactory.CreateForMessage(RefundSettings.DefaultInstance, 690u);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _rawData.SetDataReader(reader);
        }

        public void Clear()
        {
            _rawData.Clear();
        }
        
        public RefundSettings.Types.RefundWarningLevel GetWarningLevel(int refundsCount, bool isLargePayingPlayer)
        {
            var data = _rawData.GetMessage();
            if (data == null)
            {
                Logger.Error("DataHelperRefunds.GetWarningLevel no data");
                return RefundSettings.Types.RefundWarningLevel.DefaultInstance;
            }

            // This check comes before the empty-levels check, so large payers get their level even
            // when the per-count list is empty.
            if (isLargePayingPlayer)
            {
                return data.LargePayedPlayerLevel;
            }
            
            if (data.LevelsNullOrEmpty)
            {
                Logger.Error("DataHelperRefunds.GetWarningLevel data is empty");
                return RefundSettings.Types.RefundWarningLevel.DefaultInstance;
            }
            
            // Only an exact match counts: with levels for counts 1, 2 and 3 and refundsCount 5,
            // nothing matches, so the error below is logged and the first listed level is
            // returned.
            var level = data.LevelsList.FirstOrDefault(item => item.RefundCount == refundsCount);
            if (level != null)
            {
                return level;
            }
            
            Logger.Error("DataHelperRefunds.GetWarningLevel no settings for given level");
            return data.LevelsList.FirstOrDefault();
        }
    }
}
